using UnityEngine;

public class pricepControl : MonoBehaviour
{
    /// <summary>
    /// Runs on each enable, so the trailer is unparented again every time it is shown.
    /// </summary>
    private void OnEnable()
    {
        transform.parent = null;//чтобы не каталась в машине
    }
}
