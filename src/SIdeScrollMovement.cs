/*
 * Moves the player with the Horizontal and Vertical axes in one of two modes held by a single
 * flag. Side-scroll mode uses gravity and lets only horizontal input set velocity. Top-down mode
 * has no gravity and lets both axes set velocity. Each frame the flag also sets the animator's two
 * mode bools and activates only the matching bullet spawn point, and the X and Z keys flip it.
 */
using UnityEngine;

public class SIdeScrollMovement : MonoBehaviour
{
    [SerializeField]
    private GameObject PlayerCharacter;

    Rigidbody2D PlayerRigidbody;

    SpriteRenderer PlayerSprite;

    Animator PlayerAnimation;

    [SerializeField]
    private GameObject BulletSpawnPointSideScroll;

    [SerializeField]
    private GameObject BulletSpawnPointTopDown;

    private float MovementSpeed = 10f;

    /// <summary>
    /// False means side-scroll and true means top-down; ProjectileController reads it through
    /// GetIsDimensionChanged to aim from the matching spawn point.
    /// </summary>
    bool IsDimensionChanged;

    private void Start()
    {
        PlayerRigidbody = PlayerCharacter.GetComponent<Rigidbody2D>();   
        
        PlayerAnimation = PlayerCharacter.GetComponent<Animator>();
    }

    private void Update()
    {
        var playerHorizontalMovement = Input.GetAxisRaw("Horizontal");
        var playerVerticalMovement = Input.GetAxisRaw("Vertical");

        // The mode is applied before this frame's key checks, so a switch takes effect on the next
        // frame.
        if (!IsDimensionChanged)
        {
            PlayerRigidbody.gravityScale = 5;

            SideScrollerMode(playerHorizontalMovement);

            PlayerAnimation.SetBool("IsSideScroll", true);
            PlayerAnimation.SetBool("IsTopDown", false);

            BulletSpawnPointTopDown.SetActive(false);
            BulletSpawnPointSideScroll.SetActive(true);

        }
        else 
        {
            PlayerRigidbody.gravityScale = 0;
            TopDownMode(playerHorizontalMovement, playerVerticalMovement);

            PlayerAnimation.SetBool("IsSideScroll", false);
            PlayerAnimation.SetBool("IsTopDown", true);

            BulletSpawnPointTopDown.SetActive(true);
            BulletSpawnPointSideScroll.SetActive(false);
        }

        // X enters overhead view and Z returns, each only from the other mode, so the two keys
        // never toggle back within one frame.
        if (!IsDimensionChanged && Input.GetKeyDown(KeyCode.X))
        {
            IsDimensionChanged = true;
        }

        if (IsDimensionChanged && Input.GetKeyDown(KeyCode.Z))
        {
            IsDimensionChanged = false;
        }
    }

    void SideScrollerMode(float horizontalMovement)
    {
        // Keeps the current vertical velocity so gravity still pulls; raw input of -1, 0 or 1
        // gives -10, 0 or 10.
        PlayerRigidbody.velocity = new Vector2(horizontalMovement * MovementSpeed, PlayerRigidbody.velocity.y);
    }

    void TopDownMode(float horizontalMovement, float verticalMovement)
    {
        PlayerRigidbody.velocity = new Vector2(horizontalMovement * MovementSpeed, verticalMovement * MovementSpeed);
    }

    public bool GetIsDimensionChanged()
    {
        return this.IsDimensionChanged;
    }
}
