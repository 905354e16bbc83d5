using UnityEngine;

/// <summary>
/// Example script showing how to update the shader quality from the scripts.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Examples/Shader Quality")]
public class ShaderQuality : MonoBehaviour
{
	int mCurrent = 600;

	void Update ()
	{
		int val = (QualitySettings.GetQualityLevel() + 1) * 100;

		if (mCurrent != val)
		{
			mCurrent = val;
			Shader.globalMaximumLOD = mCurrent;
		}
	}
}
