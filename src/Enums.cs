/// <summary>
/// Declares the networking enums for region, connection state, authentication, join kind, lobby,
/// matchmaking, serialization options, ownership, logging, server and view sync. It also declares
/// the interface through which a component writes its state to a PhotonStream and reads it back.
/// </summary>
public enum CloudRegionCode {
	eu = 0,
	us = 1,
	asia = 2,
	jp = 3,
	/// <summary>
	/// au is 5 and none is 4, so numeric order differs from declaration order, and casting the
	/// integer 4 gives none.
	/// </summary>
	au = 5,
	none = 4,
}

public enum ConnectionState {
	Disconnected = 0,
	Connecting = 1,
	Connected = 2,
	Disconnecting = 3,
	InitializingApplication = 4,
}

public enum CustomAuthenticationType : byte {
	Custom = 0,
	Steam = 1,
	Facebook = 2,
	/// <summary>
	/// None uses 255, the largest byte value, well apart from the low values of the named
	/// providers.
	/// </summary>
	None = 255,
}

internal enum JoinType {
	CreateGame = 0,
	JoinGame = 1,
	JoinRandomGame = 2,
	JoinOrCreateOnDemand = 3,
}

public enum LobbyType : byte {
	Default = 0,
	/// <summary>
	/// No member has the value 1, so a byte of 1 cast to LobbyType matches no named value.
	/// </summary>
	SqlLobby = 2,
}

public enum MatchmakingMode : byte {
	FillRoom = 0,
	SerialMatching = 1,
	RandomMatching = 2,
}

public enum OnSerializeRigidBody {
	OnlyVelocity = 0,
	OnlyAngularVelocity = 1,
	All = 2,
}

public enum OnSerializeTransform {
	OnlyPosition = 0,
	OnlyRotation = 1,
	OnlyScale = 2,
	PositionAndRotation = 3,
	All = 4,
}

public enum OwnershipOption {
	Fixed = 0,
	Takeover = 1,
	Request = 2,
}

public enum PhotonLogLevel {
	ErrorsOnly = 0,
	Informational = 1,
	Full = 2,
}

public enum ServerConnection {
	MasterServer = 0,
	GameServer = 1,
	NameServer = 2,
}

public enum ViewSynchronization {
	Off = 0,
	ReliableDeltaCompressed = 1,
	Unreliable = 2,
	UnreliableOnChange = 3,
}

public interface IPunObservable {
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
