using UnityEngine;

/// <summary>
/// Empty component. Attaching it has no effect.
/// </summary>
public class UserModel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
