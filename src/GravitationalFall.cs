/*
 * Makes a target fall under 2D physics by adding a Rigidbody2D with gravity scale 500.
 */
using UnityEngine;
using UnityEngine.UI;

public class GravitationalFall : Singleton<GravitationalFall>
{
    private int gravityScale = 500;
    public void gravitationFall(GameObject target) 
    { 
        //为gameobject加2D刚体重力
        target.AddComponent<Rigidbody2D>();
        target.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
    }
}
