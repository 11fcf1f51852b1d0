/*
 * Passes three colors and a values color to the renderer's material as shader properties.
 */
using UnityEngine;

public class SetColorBarProperties : MonoBehaviour {


	
	/// <summary>
	/// SpawnChanceManager packs the blue, green and red shares into the r, g and b of values.
	/// </summary>
	public void SetColorBar(Color first,Color second , Color third, Color values)
    {
        Material renderMat = renderer.material;

        renderMat.SetColor("_firstColor",first);
        renderMat.SetColor("_secondColor",second);
        renderMat.SetColor("_thirdColor",third);
        renderMat.SetColor("_values",values);
    }
}
