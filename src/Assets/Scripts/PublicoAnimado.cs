using UnityEngine;

// Publico animado de la grada: su Animation reproduce "Animacion_publico" en cada canasta (Game.RegisterScore).
public class PublicoAnimado : MonoBehaviour
{
}
