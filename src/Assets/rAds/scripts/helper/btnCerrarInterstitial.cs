using UnityEngine;

/// <summary>
/// Boton para cerrar la version Interstitial del anuncio
/// </summary>
public class btnCerrarInterstitial : MonoBehaviour
{
    void OnMouseUpAsButton()
    {
        Interstitial.instance.Hide();
    }
}
