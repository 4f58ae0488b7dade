using UnityEngine;

/// <summary>
/// The truck: m_GoodTriger is its cargo trigger, which holds the cargo it carries.
/// </summary>
public class PartyBus : MonoBehaviour
{
    public GameObject m_GoodTriger;
}
