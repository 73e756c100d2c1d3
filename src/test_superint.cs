using UnityEngine;

public class test_superint : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Logs an encoding of a negative value and a decoding of empty input.
        SuperIntEncryption encrypt = new SuperIntEncryption(65666, "rt");
        Debug.Log(encrypt.ToString(-9234296));
        Debug.Log(encrypt.ToInt(string.Empty));
    }

    // Update is called once per frame
    void Update()
    {
    }
}
