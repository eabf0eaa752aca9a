/*
 * Randomly launches ambient animations (the spooky eyes, a mouse and up to three birds) by
 * switching the state field on each referenced controller, which then runs its own animation. Each
 * actor has its own countdown. When a countdown runs out, a roll of Random.Range(0, 100) above 90
 * launches the actor; otherwise the countdown restarts. Birds launch only when none are flying,
 * and never while the opened scene is named ZombiesMoon.
 */
using UnityEngine;

public class BirdManager : MonoBehaviour
{
    [SerializeField]
    private BasicBirdSpriteController[] birds;

    [SerializeField]
    private BasicBirdSpriteController mouse;

    [SerializeField]
    private BasicSpookyEyesController spookyEyes;


    private float currentWaitTime = 0;
    private float currentMouseWaitTime = 0;
    private float currentSpookyEyeWaitTime = 0;

    /// <summary>
    /// Recomputed every frame; true when no bird in the array is Flying.
    /// </summary>
    private bool allWaiting = true;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (spookyEyes.state == BasicSpookyEyesController.EyeState.Waiting)
        {
            // Counts down only while the eyes are Waiting. It is not reset after a launch, so when
            // the eyes return to Waiting it is still at or below 0 and rolls again at once.
            currentSpookyEyeWaitTime -= Time.deltaTime;
            if (currentSpookyEyeWaitTime <= 0)
            {
                // Integer Random.Range excludes the upper bound, so values run 0 to 99 and only 91
                // to 99 pass, a 9% chance per roll. A failed roll waits 10 seconds.
                if (Random.Range(0, 100) > 90)
                {
                    spookyEyes.state = BasicSpookyEyesController.EyeState.Opening;
                }
                else
                {
                    currentSpookyEyeWaitTime = 10f;
                }
            }
        }

        allWaiting = true;
        foreach (BasicBirdSpriteController obj in birds)
        {
            if (obj.birdState == BasicBirdSpriteController.State.Flying)
            {
                allWaiting = false;
                break;
            }
        }

        //mouse
        if (mouse.birdState != BasicBirdSpriteController.State.Flying)
        {
            // While the mouse timer is positive it counts down; at 0 or below, each frame rolls,
            // and a failed roll waits 5 seconds. After a launch the timer stays at 0 or below, so
            // rolling resumes as soon as the mouse is back in Waiting.
            if (currentMouseWaitTime > 0)
            {
                currentMouseWaitTime -= Time.deltaTime;
            }
            else
            {
                if (Random.Range(0, 100) > 90)
                {
                    mouse.birdState = BasicBirdSpriteController.State.Flying;
                }
                else
                {
                    currentMouseWaitTime = 5f;
                }
            }
        }

        if (allWaiting)
        {
            if (currentWaitTime > 0)
            {
                currentWaitTime -= Time.deltaTime;
            }
            else
            {
                if (Random.Range(0, 100) > 90)
                {
                    // v picks the flock size: 0 to 29 sends one bird (30%), 30 to 69 sends two
                    // (40%), and 70 to 99 sends three (30%). The last case needs at least three
                    // entries in birds.
                    int v = Random.Range(0, 100);

                    // In the ZombiesMoon scene a passing roll launches nothing and leaves
                    // currentWaitTime at 0 or below, so a new roll happens on the next frame.
                    if (Singleton<GameController>.Instance.GetOpenedSceneName() != "ZombiesMoon")
                    {
                        //individual
                        if (v < 30)
                        {
                            birds[0].birdState = BasicBirdSpriteController.State.Flying;
                        }

                        //two flys
                        else if (v < 70)
                        {
                            birds[0].birdState = BasicBirdSpriteController.State.Flying;

                            birds[1].birdState = BasicBirdSpriteController.State.Flying;
                        }

                        //three flys
                        else
                        {
                            birds[0].birdState = BasicBirdSpriteController.State.Flying;

                            birds[1].birdState = BasicBirdSpriteController.State.Flying;

                            birds[2].birdState = BasicBirdSpriteController.State.Flying;
                        }
                    }
                }
                else
                {
                    currentWaitTime = 5f;
                }
            }
        }
    }
}
