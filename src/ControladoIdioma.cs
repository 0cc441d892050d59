/*
 * Stores the chosen language object's name, then loads scene 1.
 */
using UnityEngine;

public class ControladoIdioma : MonoBehaviour
{
    public void SeleccionarIdioma(GameObject idioma)
    {
        MySingleton.Instance.idioma = idioma.name;
        Application.LoadLevel(1);
    }
}
