/*
 * Holds the crowd, weather and wind menus assigned in the inspector, and lets other components
 * read them through read-only properties.
 */
using UnityEngine;


public class MatchConditionInfoManager : MonoBehaviour
{
    //Object
    [SerializeField]
    private UICrowdMenu crowd;

    [SerializeField]
    private UIWeatherMenu weather;

    [SerializeField]
    private UIWindMenu wind;

    //  Property
    public UICrowdMenu Crowd { get { return crowd; } }

    public UIWeatherMenu Weather { get { return weather; } }

    public UIWindMenu Wind { get { return wind; } }
}
