/// <summary>
/// Two values, one for a home door and one for a car door.
/// </summary>
public enum DoorType
{
    HomeDoor,
    CarDoor
}
