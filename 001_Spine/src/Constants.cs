/*
 * Declares the callback that receives the eUpdateState outcome of an update from the server.
 */
using UnityEngine;

#region Methods
public delegate void UpdateFromServerDelegate(eUpdateState pState);
#endregion
