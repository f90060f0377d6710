/*
 * Links a Country value to its flag sprite and the materials for the athlete's shirt and shorts.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Country", menuName = "CountryScriptable", order = 2)]
public class CountryScriptable : ScriptableObject
{
    public Country Country;
    public Sprite Flag;
    public Material ShirtMaterial;
    public Material ShortsMaterial;
}
