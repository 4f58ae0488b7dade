using UnityEngine;
using CnControls;

namespace UnityStandardAssets.Copy._2D
{
	[RequireComponent(typeof (PlatformerCharacter2D))]
	public class Platformer2DUserControl : MonoBehaviour
	{
		private PlatformerCharacter2D m_Character;
		private bool m_Jump;
		
		
		private void Awake()
		{
			m_Character = GetComponent<PlatformerCharacter2D>();
		}


		private void Update()
		{
			if (!m_Jump)
			{
				// Read the jump input in Update so button presses aren't missed.
				m_Jump = CnInputManager.GetButtonDown("Jump");
			}
		}


		private void FixedUpdate()
		{
			// Read the inputs.
			float h = CnInputManager.GetAxis("Horizontal");
			// Pass all parameters to the character control script.
			m_Character.Move(h, m_Jump);
			// Cleared after the jump is passed on, so one press yields a single jump. Further
			// physics steps before the next Update see false.
			m_Jump = false;
		}
	}

    public class Restarter : MonoBehaviour
    {

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Player")
            {
                // Reloads the current scene when an object tagged "Player" enters.
                Application.LoadLevel(Application.loadedLevelName);
            }
        }
    }

  
}
