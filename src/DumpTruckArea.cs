using UnityEngine;

/// <summary>
/// The dump site: its pit, and the particles of the load falling into it.
/// </summary>
public class DumpTruckArea : MonoBehaviour
{
    public PitArea pitArea;
    public ParticleSystem[] snowParticles = new ParticleSystem[0];

    /// <summary>
    /// The particles keep playing while value is above 0.
    /// </summary>
    public void UpdateSnowParticle(float value)
    {
        ToggleSnowParticles(value > 0);
    }

    public void ToggleSnowParticles(bool on)
    {
        for (int i = 0; i < snowParticles.Length; i++)
        {
            if (on)
            {
                snowParticles[i].Play();
            }
            else
            {
                snowParticles[i].Stop();
            }
        }
    }
}
