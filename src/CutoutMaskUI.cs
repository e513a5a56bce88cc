/*
 * An Image whose material draws only where the stencil differs from its reference, the inverse of
 * a normal mask.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutoutMaskUI : Image
{
    public override Material materialForRendering
    {
        get
        {
            // A new material is built on every get.
            Material material = new Material(base.materialForRendering);
            material.SetFloat("_StencilComp", (float)UnityEngine.Rendering.CompareFunction.NotEqual);
            return material;
        }
    }
}
