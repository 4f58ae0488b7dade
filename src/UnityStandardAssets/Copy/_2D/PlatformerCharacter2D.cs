using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    /// <summary>
    /// The 2D character: runs at m_MaxSpeed times the input, jumps when asked and faces the way it moves.
    /// </summary>
    [RequireComponent(typeof(Rigidbody2D))]
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float m_MaxSpeed = 10f;
        public float m_JumpSpeed = 8f;

        private bool m_FacingRight = true;

        public void Move(float move, bool jump)
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            body.velocity = new Vector2(move * m_MaxSpeed, jump ? m_JumpSpeed : body.velocity.y);
            if ((move > 0 && !m_FacingRight) || (move < 0 && m_FacingRight))
            {
                m_FacingRight = !m_FacingRight;
                Vector3 scale = transform.localScale;
                scale.x *= -1;
                transform.localScale = scale;
            }
        }
    }
}
