/*
 * Sets up the bar by passing position, name and image to base Init.
 */
using UnityEngine;

public class StatsBar : GuiElement
{
    public void Init( Vector2 position, string objectName, string imageName, int percentage )
    {
        base.Init( position, objectName, imageName );        
    }
}
