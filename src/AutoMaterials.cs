/*
 * Recolors this mesh every physics step: green while the excavator hand reports something picked,
 * red otherwise.
 */
using UnityEngine;

public class AutoMaterials : MonoBehaviour
{
    public Material red, green;
    void FixedUpdate()
    {
        if (PickDropHandExcavator.picked)
        {
            GetComponent<MeshRenderer>().material = green;
        }
        if (!PickDropHandExcavator.picked)
        {
            GetComponent<MeshRenderer>().material = red;
        }
    }
}
