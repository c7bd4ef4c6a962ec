using UnityEngine;


/// <summary>
/// Empty base class for events; it carries no data of its own.
/// </summary>
public class CEvent{

	public CEvent ()
	{	
	}
} // end of class CEvent
