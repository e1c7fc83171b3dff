using UnityEngine;

public class BarSizeManager : MonoBehaviour
{
    // sizes the bar to the share it shows, from 0 (empty) to 1 (full)
    public void ChangeSize(double size)
    {
        transform.localScale = new Vector3((float)size, transform.localScale.y, transform.localScale.z);
    }
}
