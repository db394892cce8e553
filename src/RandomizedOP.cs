/*
 * Activates one random entry of Ops at start, from index Startf up to Length minus one.
 */
using UnityEngine;

public class RandomizedOP : MonoBehaviour
{
    public int Startf = 1;
    public GameObject[] Ops;

    private void Start()
    {
        int randomOPIndex = Random.Range(Startf, Ops.Length);
        Ops[randomOPIndex].SetActive(true);
    }
}
