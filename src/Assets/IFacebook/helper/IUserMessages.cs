using UnityEngine;

/// <summary>
/// Interfaz para mostrar un mensaje
/// </summary>
interface IUserMessages {	
	void ShowMessageWindow( string _title, string _body );	
}
