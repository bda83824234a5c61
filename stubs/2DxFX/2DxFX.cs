// Stand-in for the 2DxFX asset: the shader-effect components the scripts touch, as plain data.
using UnityEngine;

public class _2dxFX_NewTeleportation2 : MonoBehaviour
{
    public float _Fade;
}

public class _2dxFX_BurnFX : MonoBehaviour
{
    public float Destroyed;
}

public class _2dxFX_EnergyBar : MonoBehaviour
{
    public float BarProgress;
}

public class _2dxFX_AL_ColorChange : MonoBehaviour
{
    public float _HueShift;
}
