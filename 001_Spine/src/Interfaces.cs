/*
 * Contracts shared across the game: viewers bound to a SerializeValue, GUI drawing, game-over
 * handling, versioned data updated from the server, and store items with coin, cash and real-money
 * prices and a status.
 */
using UnityEngine;

#region Interfaces
public interface IValueViewer
{
	SerializeValue target { get; }
	
	bool enabled { get; set; }
	int	id { get; set; }
	
	void Initialize(SerializeValue pValue, IValueViewer pParent=null);
}

public interface IUnityGUI
{
	void OnGUI();
}

public interface IGameover
{
	void OnGameover();
}

public interface Updateable
{
	float version { get; set; }
	void UpdateFromServer(UpdateFromServerDelegate pResult);
}

public interface StoreItem
{
	string id { get; }
	
	int coinsPrice { get; }
	int cashPrice { get; }
	float realMoneyPrice { get; }
	eItemStatus status { get; }

	void OnChangedStatus(eItemStatus pStatus, object pData=null);
}
#endregion
