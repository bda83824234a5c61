using UnityEngine;

/// <summary>
/// Challenge stage whose only setup in the class is initChallenge.
/// </summary>
public class Challenge6 : Challenge {

    // Use this for initialization
    void Start () 
    {
        initChallenge();
    }
}
