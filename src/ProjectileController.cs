/*
 * Each frame, reads the mode flag from the SIdeScrollMovement on the same object to choose a spawn
 * point: the side-scroll point when the flag is false, the top-down point when it is true. The
 * chosen point is turned so its right axis faces the mouse, so a projectile spawned with its
 * rotation starts toward the cursor. A left click plays one random clip at that point and spawns
 * the projectile there.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Aims the active spawn point at the mouse each frame and fires on left click.
/// </summary>
public class ProjectileController : MonoBehaviour
{
    private SIdeScrollMovement sideScrollMovement;

    [SerializeField] 
    private GameObject Projectile;

    [SerializeField]
    private GameObject BulletSpawnPointSideScroll;

    [SerializeField]
    private GameObject BulletSpawnPointTopDown;

    [SerializeField]
    private List<AudioClip> BulletSpawnSounds;

    /// <summary>
    /// Holds the spawn point aimed this frame; it is set before any click is handled, so it is
    /// never stale when firing.
    /// </summary>
    GameObject BulletSpawnPoint;

    Vector2 Direction;

    private void Awake()
    {
        sideScrollMovement = GetComponent<SIdeScrollMovement>();
    }

    void Update()
    {
        Vector2 aimPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if(!sideScrollMovement.GetIsDimensionChanged())
        {
            Direction = (aimPoint - (Vector2)BulletSpawnPointSideScroll.transform.position).normalized;
            BulletSpawnPointSideScroll.transform.right = Direction;
            BulletSpawnPoint = BulletSpawnPointSideScroll;
        }
       else
        {
            Direction = (aimPoint - (Vector2)BulletSpawnPointTopDown.transform.position).normalized;
            BulletSpawnPointTopDown.transform.right = Direction;
            BulletSpawnPoint = BulletSpawnPointTopDown;
        }
       

        // The integer Range excludes its upper bound, so three clips give 0, 1 or 2; an empty list
        // gives 0, the loop finds nothing and no sound plays.
        int randomSoundNumber = Random.Range(0, BulletSpawnSounds.Count);

        if (Input.GetMouseButtonDown(0))
        {

            int i = 0;
            // Walks the list to reach the clip at the random index.
            foreach(AudioClip audioClip in BulletSpawnSounds)
            {
                
                if(randomSoundNumber.Equals(i))
                {
                    AudioSource.PlayClipAtPoint(audioClip, BulletSpawnPoint.transform.position); 
                    break;
                }
              
                i++;
            }
            
            Instantiate(Projectile, BulletSpawnPoint.transform.position, BulletSpawnPoint.transform.rotation);
        }
    }
}
