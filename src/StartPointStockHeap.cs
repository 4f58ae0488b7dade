using UnityEngine;

/// <summary>
/// Marks the stone heap of a level, which ManyPos places.
/// </summary>
public class StartPointStockHeap : MonoBehaviour
{
}
