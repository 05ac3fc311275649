/// <summary>
/// The farm requests FarmManager.UpdateServerData builds and sends.
/// </summary>
public enum FarmCmd {
	GetGardenData,
	UnLockEarth,
	Plant,
	Water,
	Fertilize,
	Insects,
	RemoveFlower,
	Harvest,
	AddEarthPower,
	QuickHarvest
}
