/*
 * Animates a mesh icon appearing and disappearing by scaling it. show starts the icon at 8.5 times
 * its resting scale and shrinks it back; hide shrinks it toward zero and then disables its
 * renderer. Both end by restoring the scale captured in Start.
 */
using UnityEngine;
using System.Collections;

public class CardIconScript : MonoBehaviour
{
    MeshRenderer meshRenderer;
    Vector3 startScale = Vector3.zero;
    float startX;

    void Start()
    {
        if (startScale == Vector3.zero)
        {
            startScale = transform.localScale;
            startX = startScale.x;
        }
        meshRenderer = GetComponent<MeshRenderer>();
    }

    public IEnumerator show()
    {
        transform.localScale = startScale * 8.5f;
        bool wasHidden = !meshRenderer.enabled;
        if (wasHidden)
        {
            meshRenderer.enabled = true;
            // A newly revealed icon is moved 1 unit to lower z while it shrinks, and moved back
            // afterwards only in that case.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1f);
        }
        while (transform.localScale.x > startX)
        {
            // From 8.5 times the resting scale, multiplying by 0.94 takes about 35 steps to reach
            // the resting scale.
            transform.localScale *= 0.94f;
            yield return new WaitForSeconds(0.01f);
        }
        if (wasHidden)
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1f);
        transform.localScale = startScale;
    }

    public IEnumerator hide()
    {
        while (transform.localScale.x > 0.01)
        {
            transform.localScale *= 0.96f;
            yield return new WaitForSeconds(0.015f);
        }
        meshRenderer.enabled = false;
        transform.localScale = startScale;
    }
}
