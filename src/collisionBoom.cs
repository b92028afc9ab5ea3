/*
 * Turns a launched projectile into an explosion: it plays a sound, emits one particle, frees or
 * destroys tagged blocks within 12 units, pushes every rigidbody found, then calls
 * playerCtrl.FixShot so the player can fire again. A rocket starts through StartFly, moves itself
 * forward each physics step and explodes either on its 1.8 second fuse or on its first collision
 * while flying. A non-rocket projectile has no fuse and explodes on any collision. The particle
 * system comes from the first child and is looked up in Start.
 */
using UnityEngine;

public class collisionBoom : MonoBehaviour
{
    /// <summary>
    /// The launcher owner; after every explosion its FixShot rearms the shot and sets canShoot back
    /// to true.
    /// </summary>
    public playerCtrl PC;
    /// <summary>
    /// Taken from child 0 in Start, so this object needs at least one child with a ParticleSystem.
    /// </summary>
    ParticleSystem PS;
    /// <summary>
    /// When true, the object flies under its own power and explodes only while Flying; when false,
    /// any collision explodes it.
    /// </summary>
    public bool Rocket;
    /// <summary>
    /// Set by StartFly and cleared by Boom and by playerCtrl.FixShot; gates both the forward
    /// movement and impact explosions for rockets.
    /// </summary>
    public bool Flying;
    public AudioClip Booooom;

    void Start()
    {
        PS = transform.GetChild(0).GetComponent<ParticleSystem>();
    }

    public void StartFly()
    {
        Flying = true;
        // Boom is looked up by name, so renaming it stops the fuse without a compile error; the
        // fuse detonates a rocket that has hit nothing after 1.8 seconds.
        Invoke("Boom", 1.8f);
    }

    void Boom()
    {
        Flying = false;
        AudioSource.PlayClipAtPoint(Booooom, transform.position);
        // Every collider within 12 units is gathered, whatever its layer.
        Collider[] Cols = Physics.OverlapSphere(transform.position, 12f);
        PS.Emit(1);
        if (Cols.Length > 0)
        {
            foreach (Collider C in Cols)
            {
                // Colliders without an attached rigidbody are skipped entirely.
                if (C.attachedRigidbody)
                {
                    if (C.CompareTag("Block"))
                    {
                        // The integer Range excludes 40, so values 31 to 39 destroy the block: 9
                        // chances in 40, about 22 percent; the other 31 set it loose.
                        if (Random.Range(0, 40) > 30)
                        {
                            Destroy(C.gameObject);
                        }
                        else
                        {
                            C.attachedRigidbody.isKinematic = false;
                            // Unparenting also takes the block out of playerCtrl's BlockHolder, so
                            // later saves no longer include it.
                            C.transform.parent = null;
                        }
                    }
                    if (C.CompareTag("Build"))
                    {
                        // Build-tagged bodies are made dynamic but never destroyed or unparented.
                        C.attachedRigidbody.isKinematic = false;
                    }
                    // Every gathered body lies inside the 22-unit radius, so each gets part of the
                    // 8000 force, scaled down with its distance from the centre.
                    C.attachedRigidbody.AddExplosionForce(8000f, transform.position, 22f);
                }
            }
        }
        PC.FixShot();
    }
    void FixedUpdate()
    {
        if (Rocket)
        {
            if (Flying)
            {
                // Translate moves 2 units along local forward per physics step regardless of
                // rigidbody velocity; at a 0.02 s step that is 100 units per second.
                transform.Translate(Vector3.forward * 2f);
            }
        }
    }


    void OnCollisionEnter()
    {
        if (Rocket)
        {
            if (Flying)
            {
                // Cancelling the fuse keeps Boom from exploding the rocket a second time after
                // this impact.
                CancelInvoke("Boom");
                AudioSource.PlayClipAtPoint(Booooom, transform.position);
                Collider[] Cols = Physics.OverlapSphere(transform.position, 12f);
                PS.Emit(1);
                if (Cols.Length > 0)
                {
                    foreach (Collider C in Cols)
                    {
                        if (C.attachedRigidbody)
                        {
                            if (C.CompareTag("Block"))
                            {
                                if (Random.Range(0, 40) > 30)
                                {
                                    Destroy(C.gameObject);
                                }
                                else
                                {
                                    C.attachedRigidbody.isKinematic = false;
                                    C.transform.parent = null;
                                }
                            }
                            if (C.CompareTag("Build"))
                            {
                                C.attachedRigidbody.isKinematic = false;
                            }
                            C.attachedRigidbody.AddExplosionForce(8000f, transform.position, 22f);
                        }
                    }
                }
                PC.FixShot();
            }
        }
        // A non-rocket projectile explodes on each collision, with no Flying check.
        if (!Rocket)
        {
            AudioSource.PlayClipAtPoint(Booooom, transform.position);
            Collider[] Cols = Physics.OverlapSphere(transform.position, 12f);
            PS.Emit(1);
            if (Cols.Length > 0)
            {
                foreach (Collider C in Cols)
                {
                    if (C.attachedRigidbody)
                    {
                        if (C.CompareTag("Block"))
                        {
                            if (Random.Range(0, 40) > 30)
                            {
                                Destroy(C.gameObject);
                            }
                            else
                            {
                                C.attachedRigidbody.isKinematic = false;
                                C.transform.parent = null;
                            }
                        }
                        if (C.CompareTag("Build"))
                        {
                            C.attachedRigidbody.isKinematic = false;
                        }
                        C.attachedRigidbody.AddExplosionForce(8000f, transform.position, 22f);
                    }
                }
            }
            PC.FixShot();
        }
    }
}
