/*
 * Moves one player's pawn around a 40-square board with four sides of ten squares, advancing along
 * +z, +x, -z and -x in turn. The pawn moves in one of three ways. move, reached through
 * moveDoSteps, hops square by square. flyMove, reached through flyTo, flySteps and goToJail,
 * lifts, glides and lands. setPosition jumps instantly with no animation. Each coroutine entry
 * point first waits on the shared isMoving flag, and the end of a move clears it and saves the
 * position through GameStateSaver; walks and flyTo also run the model's land action. Crossing Go
 * during a walk or a non-police flight pays a bonus into the model.
 */
using UnityEngine;
using System.Collections;

public class PawnScript : MonoBehaviour
{
  /// <summary>
  /// Each square is crossed in this many sub-steps of 1/deltaMoveCount units, so every square is
  /// one world unit long.
  /// </summary>
  private int deltaMoveCount = 6;
  /// <summary>
  /// Height added or removed by each rising or falling sub-step of a hop.
  /// </summary>
  private float deltaPositionJump = 0.3f;

    /// <summary>
    /// Board index from 0 to 39, where 0 is Go and 10 is the square goToJail sends the pawn to.
    /// </summary>
    int currentPosition;
    string type;
    AbstractPlayer model;
    public InfoPanelScript infoPanel;

    public Transform thisTransform {get; internal set;}

    AudioSource audioSource;

    void Awake()
    {
        this.audioSource = this.GetComponent<AudioSource>();
        this.thisTransform = this.transform;
    }

    /// <summary>
    /// Any type other than "human" or "online" gets a robot model; the model takes the seat index
    /// as its id.
    /// </summary>
    public void prepare(string type, int index) {
        if (type == "human")
        {
            model = new HumanPlayer();
        }
        else if (type == "online")
        {
            model = new OnlinePlayer();
        }
        else
        {
            model = new RobotPlayer();
        }
        model.setId(index);
    }



    /// <summary>
    /// Squares left to cross, set by setRepeatCount and read by every mover.
    /// </summary>
    int repeatCount;
    float deltaWaitTime;
    float deltaPosition;
    /// <summary>
    /// Raised while a coroutine moves the pawn and cleared by moveDone or flyMoveDone.
    /// waitForMoveFinished polls it so that moves do not overlap.
    /// </summary>
    public bool isMoving;

    /// <summary>
    /// Moves the transform straight to the target square without waiting, sound, bonus, land action
    /// or saving.
    /// </summary>
    public void setPosition(int position)
    {

      // Covers a call that arrives before Awake has cached the transform.
      if (this.thisTransform == null)
      {
        this.thisTransform = this.transform;
      }

        // calcualate count of repeats
        if (position >= currentPosition)
        {
            setRepeatCount(position - currentPosition);
        }
        else
        {
            // A target behind the pawn wraps forward through Go: from 35 to 3 is 40 - 35 + 3 = 8
            // squares.
            setRepeatCount(40 - currentPosition + position);
        }
        // move to position
        for (int i = 0; i < repeatCount; i++)
        {
            // The side is chosen by the square being left, so leaving square 9 still moves along
            // +z.
            if (currentPosition < 10)
            {
                for (int x = 0 ; x < deltaMoveCount ; x++) {
                    this.thisTransform.position += new Vector3(0, 0, deltaPosition);
                }
            }
            if (currentPosition >= 10 && currentPosition < 20)
            {
                for (int x = 0; x < deltaMoveCount; x++)
                {
                    this.thisTransform.position += new Vector3(deltaPosition, 0, 0);
                }
            }
            if (currentPosition >= 20 && currentPosition < 30)
            {
                for (int x = 0; x < deltaMoveCount; x++)
                {
                    this.thisTransform.position += new Vector3(0, 0, -deltaPosition);
                }
            }
            if (currentPosition >= 30 && currentPosition < 40)
            {
                for (int x = 0; x < deltaMoveCount; x++)
                {
                    this.thisTransform.position += new Vector3(-deltaPosition, 0, 0);
                }
            }
            currentPosition++;
            if (currentPosition == 40)
                currentPosition = 0;
        }
    }

    public void activate()
    {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns a dice count into a target square and flies there.
    /// </summary>
    public IEnumerator flySteps(int stepsCount)
    {

        yield return waitForMoveFinished();
        // Wraps past square 39: from 37 with 5 steps the target is 42 % 40 = 2.
        int toLand = currentPosition + stepsCount;
        if (toLand > 39) {
            toLand %= 40;
        }
        yield return flyTo(toLand);
    }

    public IEnumerator flyTo(int position)
    {
        yield return waitForMoveFinished();

        isMoving = true;
        if (position >= currentPosition)
        {
            setRepeatCount(position - currentPosition);
        }
        else
        {
            setRepeatCount(40 - currentPosition + position);
        }
        // Started by name, so the coroutine receives the fly sound as its argument, and this
        // method resumes when it ends.
        yield return StartCoroutine("flyMove", SoundEffects.instance.fly);
        // Runs the land action and saves again, after flyMove has already saved the position.
        moveDone();
    }

    /// <summary>
    /// Walks the pawn; move ends with moveDone, so the land action runs there.
    /// </summary>
    public IEnumerator moveDoSteps(int steps)
    {
        yield return waitForMoveFinished();

        isMoving = true;
        setRepeatCount(steps);
        yield return StartCoroutine("move");
    }

    public IEnumerator goToJail()
    {
        yield return waitForMoveFinished();

        isMoving = true;
        // Clears the saved double-roll state before the pawn is sent away.
        Registry.setInt("isDouble", 0);

        // Jail is square 10; from 30 the pawn flies 40 - 30 + 10 = 20 squares.
        if (10 >= currentPosition)
        {
            setRepeatCount(10 - currentPosition);
        }
        else
        {
            setRepeatCount(40 - currentPosition + 10);
        }
        yield return flyMove(SoundEffects.instance.police);
        // The turn ends without a land action, because flyMove only saves the position.
        PawnController.instance.turnCompleted();
    }

    //Play sound in prespective moving
    public void playSound()
    {
        audioSource.Play();
    }

    void setRepeatCount(int repeat)
    {
        repeatCount = repeat;
        // With 6 sub-steps each one is 1/6 unit, so crossing one square moves the pawn exactly one
        // unit.
        deltaPosition = 1f / deltaMoveCount;
    }

    public IEnumerator move()
    {
        this.isMoving = true;
        // Copied so the final-step check compares against the count taken at the start.
        int repeat = repeatCount;
        for (int i = 0; i < repeat; i++)
        {
            
            if (currentPosition < 10)
            {
                for (int x = 0; x < this.deltaMoveCount; x++)
                {
                    this.animateJump(x);
                    this.thisTransform.position += new Vector3(0, 0, deltaPosition);
                    yield return new WaitForSeconds(deltaWaitTime);
                }
            }
            if (currentPosition >= 10 && currentPosition < 20)
            {
                for (int x = 0; x < this.deltaMoveCount; x++)
                {
                    this.animateJump(x);
                    this.thisTransform.position += new Vector3(deltaPosition, 0, 0);
                    yield return new WaitForSeconds(deltaWaitTime);
                }
            }
            if (currentPosition >= 20 && currentPosition < 30)
            {
                for (int x = 0; x < this.deltaMoveCount; x++)
                {
                    this.animateJump(x);
                    this.thisTransform.position += new Vector3(0, 0, -deltaPosition);
                    yield return new WaitForSeconds(deltaWaitTime);
                }
            }
            if (currentPosition >= 30 && currentPosition < 40)
            {
                for (int x = 0; x < this.deltaMoveCount; x++)
                {
                    this.animateJump(x);
                    this.thisTransform.position += new Vector3(-deltaPosition, 0, 0);
                    yield return new WaitForSeconds(deltaWaitTime);
                }
            }
            // Wrapping to 0 pays the bonus, and a wrap on the last step counts as landing on Go.
            currentPosition++;
            if (currentPosition == 40)
            {
                currentPosition = 0;

                if (i == repeat - 1)
                {
                    passedGo(true);
                } else {
                    passedGo(false);                                
                }
            }
            playSound();

            // While the timer is paused, each square takes an extra 0.1 seconds.
            if (TimerUtil.paused) {
                yield return new WaitForSeconds(0.1f);
            }
        }

        moveDone();
    }

    /// <summary>
    /// Ends a walk or a flyTo: runs the land action for the square reached, saves the position and
    /// then clears isMoving.
    /// </summary>
    private void moveDone() {
        // if there is no land for current position,
        // the position is corrected to a fixed land
        if (LandsController.instance.landObjects[currentPosition] != null)
        {                       
            model.doLandAction(currentPosition);
            GameStateSaver.instance.savePlayerPosition(this.getModel ().getId (), currentPosition);
        }
        else
        {
            currentPosition = 20;
            model.doLandAction(currentPosition);
            GameStateSaver.instance.savePlayerPosition(this.getModel ().getId (), currentPosition);
        }
        // Cleared last, so a waiting move starts only after the land action and the save.
        isMoving = false;
    }

    /// <summary>
    /// Flies the pawn repeatCount squares. It rises 2 units in 20 steps, glides, then sinks back,
    /// and the given sound loops the whole time.
    /// </summary>
    public IEnumerator flyMove(AudioClip audio)
    {
        isMoving = true;
        int repeat = repeatCount;

        if (audio != null) {
            SoundEffects.playLoop(audio, 0.1f);
        }

        // raise up
        for (int i = 0; i < 20; i++)
        {
            thisTransform.position += new Vector3(0, 0.1f, 0);
            yield return new WaitForSeconds(0.001f);
        }

		float waitTime = 0.001f;
        // moving
        for (int i = 0; i < repeatCount; i++)
        {
            // The position advances before the side is chosen, so here squares 1 to 10 use +z, 11
            // to 20 use +x and so on. This matches the walk's rule of choosing by the square being
            // left.
            currentPosition++;
            if (currentPosition == 40 || currentPosition == 0)
            {
                // A flight to jail passes Go without any bonus.
                if (audio != SoundEffects.instance.police) // going to jail
                {
                    if (i == repeat - 1)
                    {
                        passedGo(true);
                    }
                    else
                    {
                        passedGo(false);
                    }
                }
            }

            // After reaching 40 the count runs on to 41, which wraps to square 1. From 38 over 3
            // squares the pawn goes 39, 40, then 1, paying the passing bonus at 40.
            if (currentPosition == 41)
            {
                currentPosition = 1;
            }

            if (currentPosition < 11)
            {
                for (int x = 0; x < this.deltaMoveCount; x++)
                {
                    thisTransform.position += new Vector3(0, 0, deltaPosition);
                    yield return new WaitForSeconds(waitTime);
                }
            }
            if (currentPosition > 10 && currentPosition < 21)
            {
                for (int x = 0; x < this.deltaMoveCount; x++)
                {
                    thisTransform.position += new Vector3(deltaPosition, 0, 0);
                    yield return new WaitForSeconds(waitTime);
                }
            }
            if (currentPosition > 20 && currentPosition < 31)
            {
                for (int x = 0; x < this.deltaMoveCount; x++)
                {
                    thisTransform.position += new Vector3(0, 0, -deltaPosition);
                    yield return new WaitForSeconds(waitTime);
                }
            }
            if (currentPosition > 30 && currentPosition < 41)
            {
                for (int x = 0; x < this.deltaMoveCount; x++)
                {
                    thisTransform.position += new Vector3(-deltaPosition, 0, 0);
                    yield return new WaitForSeconds(waitTime);
                }
            }
        }

        // A flight that ends on Go leaves the count at 40, which is normalised to 0 here.
        if (currentPosition == 40)
        {
            currentPosition = 0;
        }        


        // going down
        for (int i = 0; i < 20; i++)
        {
            thisTransform.position -= new Vector3(0, 0.1f, 0);
            yield return new WaitForSeconds(0.001f);
        }

        if (audio != null) {
            SoundEffects.stopLoop();
        }

        flyMoveDone();
    }

    /// <summary>
    /// Unlike moveDone, this only saves and clears isMoving; the caller decides whether a land
    /// action follows.
    /// </summary>
    private void flyMoveDone() {
        isMoving = false;
        GameStateSaver.instance.savePlayerPosition(this.getModel ().getId (), currentPosition);
    }

    private void sendPositionToPhotons() {
        if (getModel().isNeededToDoRPC()) {
            OnlineController.photonViewInstance.RPC ("updatePawnPosition", PhotonTargets.Others, getModel ().getId (), currentPosition);    
        }
    }

    private void animateJump(int x) {
        // With 6 sub-steps, sub-steps 0 and 1 rise by deltaPositionJump, 4 and 5 fall by it, and 2
        // and 3 keep the height, so each hop ends at its starting height.
        if (x < (this.deltaMoveCount / 2 - 1))
        {
            this.thisTransform.position += new Vector3 (0, deltaPositionJump, 0);
        }
        else if (x > (this.deltaMoveCount / 2) && x < this.deltaMoveCount)
        {
            this.thisTransform.position += new Vector3 (0, -this.deltaPositionJump, 0);
        }
    }

    private void passedGo(bool landingOnStart)
    {
        if (landingOnStart)
        {            
            // Landing exactly on Go pays 3000; passing it pays GameManager.bonusOnPassingStart.
            int bonusSum = 3000;
            model.addCash(bonusSum);
            GameMenuController.showMiniInfo(TranslatorUtil.translate("LANDED Go, bonus") + ": " + StringFormatter.formatMoney(bonusSum));
        } else {
            model.addCash(GameManager.bonusOnPassingStart);
            GameMenuController.showMiniInfo(TranslatorUtil.translate("PASSED Go, bonus") + ": " + StringFormatter.formatMoney(GameManager.bonusOnPassingStart));
        }
    }

    /// <summary>
    /// Polls isMoving every half second for at most 10 seconds, then returns even if the pawn is
    /// still moving.
    /// </summary>
    private IEnumerator waitForMoveFinished()
    {
        float remainingTime = 10.0f; // seconds 
        while (isMoving && remainingTime > 0)
        {
            Debug.Log("is moving waiting for do steps");
            remainingTime -= 0.5f;
            yield return new WaitForSeconds(0.5f);
        }
    }

    public AbstractPlayer getModel()
    {
        return model;
    }

    public int getCurrentPosition()
    {
        return currentPosition;
    }
}
