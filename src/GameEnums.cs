/*
 * Declares the game's enums for modes, maps, menus, vehicles, upgrades, player roles, coins and
 * save or transaction states. PlayerManager picks spawn points by PlayerState, and CarController
 * changes its physics by UpgradeType.
 */
using System;

public enum AirPhase {
	Idle = 0,
	FadeIn = 1,
	AirTime = 2,
	Landed = 3,
	FadeOut = 4,
}

public enum CoinType {
	Gold = 0,
	Silver = 1,
	Bronze = 2,
}

public enum DataType {
	Achievement = 0,
	Car = 1,
	Premium = 2,
}

public enum MapSelection : byte {
	Pinball = 0,
	Bowling = 1,
	TankTrack = 2,
	/// <summary>
	/// No member has the value 3, so a byte of 3 cast to MapSelection matches no named map.
	/// </summary>
	ClassicMap = 4,
	BlockFort = 5,
	ShoppingMall = 6,
	Coliseum = 7,
	Airport = 8,
	RaceTrack = 9,
	GreenHillPark = 10,
	Port = 11,
	AircraftCarrier = 12,
	Farm = 13,
	Town = 14,
}

public enum MenuState {
	Landing = 0,
	Lobby = 1,
	Single = 2,
	Garage = 3,
	Customise = 4,
	Shop = 5,
	Options = 6,
	Achievement = 7,
	FAQ = 8,
	MultiplayerResults = 9,
	MultiplayerIngame = 10,
	SinglePlayerResults = 11,
	SinglePlayerIngame = 12,
}

public enum ModeType : byte {
	Random = 0,
	StarMode = 1,
	FlagMode = 2,
	InfectionMode = 3,
	EnduranceRaceMode = 4,
	DeathmatchMode = 5,
	RaceBattleMode = 6,
	StuntMode = 7,
	/// <summary>
	/// FreeRoam jumps to 10, leaving 8 and 9 without names.
	/// </summary>
	FreeRoam = 10,
}

/// <summary>
/// Serializable lets Unity store this enum in serialized fields; gold is 3, and 2 has no name.
/// </summary>
[Serializable]
public enum PaintType {
	basic = 0,
	silver = 1,
	gold = 3,
}

/// <summary>
/// In PlayerManager, Zombie and HostZombie share the zombie spawn points and Survivor uses the
/// survivor points. SpawnAI returns null for SuicideZombie or None, and SpawnPlayer instantiates
/// nothing for them.
/// </summary>
public enum PlayerState {
	Zombie = 0,
	HostZombie = 1,
	Survivor = 2,
	SuicideZombie = 3,
	None = 4,
}

public enum ReconnectionState {
	None = 0,
	QuickPlay = 1,
	QuickPlayLobby = 2,
	Lobby = 3,
}

public enum ResultsState {
	EndGame = 0,
	Leaderboard = 1,
}

public enum SaveState {
	NONE = 0,
	SAVING = 1,
	LOADING = 2,
}

/// <summary>
/// The name is used as it stands.
/// </summary>
internal enum ServerButon {
	Room = 0,
	Host = 1,
	NotConected = 2,
	Back = 3,
}

public enum SoloCoinType {
	Gold = 0,
	Silver = 1,
	Bronze = 2,
}

public enum SoloGameMode {
	CoinMode = 0,
	PinballMode = 1,
	SurvivalMode = 2,
	FlagMode = 3,
	FreeRoam = 4,
	Bowling = 5,
	ShootingRange = 6,
	TestMode = 7,
	StuntMode = 8,
}

public enum TransactionType {
	Multi = 0,
	IAP = 1,
	Coins = 2,
	None = 3,
}

/// <summary>
/// In CarController.Upgrade, Acceleration adds the boost to both the x and z velocity. Handeling
/// adds it to the steer angle of the first two wheel colliders, and Breakes adds it to the brake
/// torque of four.
/// </summary>
public enum UpgradeType {
	Speed = 0,
	Acceleration = 1,
	Handeling = 2,
	Breakes = 3,
}

public enum Vehicles {
	RWDCar = 0,
	Bike = 1,
	MonoBike = 2,
	Limo = 3,
	Mini = 4,
	MonsterTruck = 5,
	Tank = 6,
	ThreeWheeler = 7,
	Racer = 8,
	MuscleCar = 9,
	SportsCar = 10,
	LiteBike = 11,
	Hotrod = 12,
	Bus = 13,
	PumpkinKart = 14,
	Hoverboard = 15,
	DuckKart = 16,
	CanVan = 17,
	Dodger = 18,
	TubeBuggy = 19,
	FaceBookThumb = 20,
	Superbike = 21,
	Dirtbike = 22,
	DumpTruck = 23,
	MiniBus = 24,
	Kart = 25,
	Ambulance = 26,
	PickUpTruck = 27,
	RollsRoyce = 28,
	FireEngine = 29,
	MilkFloat = 30,
	HotDogVan = 31,
	PizzaVan = 32,
}

public enum WeaponType {
	PROJECTILE = 0,
	MINE = 1,
	NONE = 2,
}

public enum racetype {
	NotRace = 0,
	Race = 1,
	Endurance = 2,
	Elimination = 3,
	TimeTrial = 4,
	BattleMode = 5,
}
