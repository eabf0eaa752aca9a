/*
 * Animates a UI sprite that cycles through frames while drifting across the screen, then snaps
 * back to its starting spot. It sits idle in Waiting until other code sets birdState to Flying. In
 * Flying, each frame advances the frame timer and moves the transform. Once local x drops below
 * -640, it resets its position and returns to Waiting, ready for the next launch.
 */
using UnityEngine.UI;
using UnityEngine;

public class BasicBirdSpriteController : MonoBehaviour
{
    [SerializeField]
    private Sprite[] birdSprites;

    [SerializeField]
    private float timeBetween = 1;

    [SerializeField]
    private Vector3 destinationPosition;

    public enum State { Flying, Waiting }
    public State birdState = State.Waiting;

    private int currentSprite = 0;
    private float currentTime = 0;

    [SerializeField]
    private Image birdImage;

    [SerializeField]
    private bool onlyXAxis;
    /// <summary>
    /// Captured in Start and used in two ways: as the origin for the travel direction and as the
    /// reset point.
    /// </summary>
    private Vector3 startLocalPos;

    void Start()
    {
        startLocalPos = this.transform.localPosition;
        
    }

    void Update()
    {
        switch (birdState)
        {
            case State.Flying:
                currentTime += Time.deltaTime;
                if (currentTime > timeBetween)
                {
                    currentTime = 0;
                    // Wraps back to 0 after the last sprite, so with 3 sprites the frames run 1,
                    // 2, 0, 1 and so on; an empty birdSprites array would make the indexing below
                    // throw.
                    currentSprite++;
                    if (currentSprite >= birdSprites.Length)
                    {
                        currentSprite = 0;
                    }

                    birdImage.sprite = birdSprites[currentSprite];
                }

                Vector3 currentPosition = this.transform.localPosition;

                // The direction depends only on the start and destination, not on the current
                // position, so the sprite does not stop at destinationPosition. Its x is doubled
                // and its y halved or zeroed, so normalized (0.6, 0.8) becomes (1.2, 0.4) units
                // per second.
                Vector3 direction = (destinationPosition - startLocalPos).normalized;
                direction.x *= 2;
                if (onlyXAxis == true)
                {
                    direction.y = 0;
                }
                else
                {
                    direction.y = direction.y /2;
                }
                transform.Translate(direction * Time.deltaTime);

                
                // The flight only ends when local x crosses -640 going left.
                if (transform.localPosition.x < -640)
                {
                    transform.localPosition = startLocalPos;
                    birdState = State.Waiting;
                }

                break;
            case State.Waiting:
                break;
            default:
                break;
        }
    }
}
