/*
 * Moves a board piece around a square track of 40 squares, one square per loop step of Move.
 * curPos picks the direction of travel, and animateJump adds a hop while the piece slides. Move
 * runs as a coroutine, so each slide is spread over frames.
 */
using System;
using System.Collections;
using UnityEngine;
using UObject = UnityEngine.Object;

[Serializable]
public class BGPlayer : MonoBehaviour
{
    public virtual IEnumerator Move(int repeat)
    {
        int i = 0;
        // A repeat of zero or less leaves the piece where it is.
        while (i < repeat)
        {
            curPos++;
            // Wraps back to square 1 after square 40.
            if (curPos == 41)
                curPos = 1;
            int j;
            // curPos is increased before this check, so the square being entered sets the
            // direction. For example, going from 10 to 11 moves along +x.
            if (curPos < 11)
            {
                j = 0;
                // 25 steps of 0.04 make one unit of travel per square. The 0.001 s wait resumes no
                // earlier than the next frame, so each step takes about one frame.
                while (j < 25)
                {
                    animateJump(j);
                    Vector3 position = transform.position;
                    position.z = position.z + 0.04f;
                    transform.position = position;
                    yield return new WaitForSeconds(0.001f);
                    j++;
                }
            }

            if (curPos > 10 && curPos < 21)
            {
                j = 0;
                while (j < 25)
                {
                    animateJump(j);
                    Vector3 position = transform.position;
                    position.x = position.x + 0.04f;
                    transform.position = position;
                    yield return new WaitForSeconds(0.001f);
                    j++;
                }
            }

            if (curPos > 20 && curPos < 31)
            {
                j = 0;
                while (j < 25)
                {
                    animateJump(j);
                    Vector3 position = transform.position;
                    position.z = position.z - 0.04f;
                    transform.position = position;
                    yield return new WaitForSeconds(0.001f);
                    j++;
                }
            }

            if (curPos > 30 && curPos < 41)
            {
                j = 0;
                while (j < 25)
                {
                    animateJump(j);
                    Vector3 position = transform.position;
                    position.x = position.x - 0.04f;
                    transform.position = position;
                    yield return new WaitForSeconds(0.001f);
                    j++;
                }
            }

            // Pauses briefly between squares.
            yield return new WaitForSeconds(0.2f);
            i++;
        }
    }


    /// <summary>
    /// Steps 0–11 raise the piece and steps 13–24 lower it, each by 0.04. Step 12 does nothing, so
    /// the 0.48 rise is undone by the end of a 25-step slide.
    /// </summary>
    public virtual void animateJump(int x)
    {
        Vector3 position;
        if (x < 12)
        {
            position = transform.position;
            position.y = position.y + 0.04f;
            transform.position = position;
        }
        else if (x > 12 && x < 25)
        {
            position = transform.position;
            position.y = position.y - 0.04f;
            transform.position = position;
        }
    }

    /// <summary>
    /// Current square from 1 to 40. It starts from whatever value the inspector sets.
    /// </summary>
    public int curPos;
}
