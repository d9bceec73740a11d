public enum PlayerCharacteristic
{
	MAGNETIC
}

public enum MissionType
{
	COUNT_DASHHIT
}

public enum ObtainableType
{
}
