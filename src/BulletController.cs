/*
 * Moves a fired bullet along its local right axis and removes it after two seconds.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    [SerializeField]
    private GameObject self;

    Rigidbody2D BulletRigidBody;

    private void Awake()
    {
        BulletRigidBody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // Reassigned every frame, so speed stays at 15.
        BulletRigidBody.velocity = transform.right * 15f;
        SetDestroyTime(this.gameObject);
    }

    void SetDestroyTime(GameObject obj)
    {
        Destroy(obj, 2f);
    }
}
