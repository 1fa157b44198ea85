/*
 * A CsvRow row holding two UnityEngine Color values and two float strengths for specular and
 * fresnel.
 */
using UnityEngine;

public class CarShaderSet : CsvRow {
    public Color Diffuse { get; private set; }
    public Color Specular { get; private set; }
    public float SpecularStrength { get; private set; }
    public float FresnelStrength { get; private set; }
}
