/*
 * Activates one randomly chosen pair at start: an Op object together with its matching DK object.
 */
using UnityEngine;

public class RandomOP : MonoBehaviour
{
    public float OPS = 3f;
    public GameObject Op1;
    public GameObject Op2;
    public GameObject Op3;
    public GameObject Op4;
    public GameObject Op1DK;
    public GameObject Op2DK;
    public GameObject Op3DK;
    public GameObject Op4DK;

    // Start is called before the first frame update
    void Start()
    {
        // Float Range includes both ends, and Round takes halves to the even number. With OPS 3,
        // this gives 1, 2 or 3 with chances of 1/4, 1/2 and 1/4; Op4 needs OPS of at least 3.5.
        float OP = Mathf.Round(Random.Range(1f, OPS));
        if (OP == 1)
        {
            Op1.SetActive(true);
            Op1DK.SetActive(true);
        }
        if (OP == 2)
        {
            Op2.SetActive(true);
            Op2DK.SetActive(true);
        }
        if (OP == 3)
        {
            Op3.SetActive(true);
            Op3DK.SetActive(true);
        }
        if (OP == 4)
        {
            Op4.SetActive(true);
            Op4DK.SetActive(true);
        }
    }
}
