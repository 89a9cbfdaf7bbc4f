/*
 * Sets z from height for decor objects: each frame z becomes -3, less a tiny decor bias, plus a
 * tenth of the absolute y.
 */
using UnityEngine;

public class C_AlignZ : MonoBehaviour {
    public bool decor;
    private float depthZ;
    private float newZ;
    private float baseZ = -3.0f;

    void Start () {
        if(decor){
            baseZ-=0.000002f;
        }
    }

    void Update () {
        if(decor){
            AlignZ();
        }
    }

    void AlignZ(){
        depthZ = transform.position.y;
        if(depthZ<0.0f){ depthZ*=-1; }
        // Example: y -2 gives a depth of 2 and a z of -2.8, less the bias.
        newZ = baseZ + (depthZ*0.10f);
        transform.position = new Vector3(transform.position.x, transform.position.y,newZ);
    }
}
