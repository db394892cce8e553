/*
 * Activates one of the five Op objects at random when the scene starts.
 */
using UnityEngine;

public class CrowbarROP : MonoBehaviour
{
  public GameObject Op1;
  public GameObject Op2;
  public GameObject Op3;
  public GameObject Op4;
  public GameObject Op5;

  private void Start()
  {
    // The int overload of Random.Range excludes its maximum, so the values run from 1 to 5 and
    // each one matches one Op.
    var RandomOp = Random.Range(1, 6);
    if (RandomOp == 1)
    {
      Op1.SetActive(true);
    }

    if (RandomOp == 2)
    {
      Op2.SetActive(true);
    }

    if (RandomOp == 3)
    {
      Op3.SetActive(true);
    }

    if (RandomOp == 4)
    {
      Op4.SetActive(true);
    }

    if (RandomOp == 5)
    {
      Op5.SetActive(true);
    }
  }
}
