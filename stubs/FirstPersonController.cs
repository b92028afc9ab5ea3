// Stand-in for the customised Standard Assets first-person controller (not its code): walks and jumps.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float horizontal;
        public float vertical;
        public bool m_Jump;
        float groundHeight;
        float upSpeed;
        bool jumping;

        void Start()
        {
            groundHeight = transform.position.y;
        }

        /// <summary>
        /// Lands back at its starting height and ignores colliders; the Standard Assets controller
        /// moves through a CharacterController, which collides.
        /// </summary>
        void Update()
        {
            transform.Translate(new Vector3(horizontal, 0f, vertical) * 5f * Engine.step);
            horizontal = 0f;
            vertical = 0f;
            if (m_Jump && !jumping)
            {
                m_Jump = false;
                jumping = true;
                upSpeed = 5f;
            }
            if (jumping)
            {
                upSpeed -= 9.81f * Engine.step;
                Vector3 position = transform.position;
                position.y += upSpeed * Engine.step;
                if (position.y <= groundHeight)
                {
                    position.y = groundHeight;
                    jumping = false;
                }
                transform.position = position;
            }
        }
    }
}
