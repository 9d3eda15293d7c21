using UnityEngine;

/// <summary>
/// Informacion del jugador
/// </summary>
public struct PlayerInfo
{
    public string name;
    public string imageName;
    public int shoot;
    public int velocity;
    public int stamina;
    public string description;
}
