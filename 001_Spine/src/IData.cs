/// <summary>
/// Data a Destructable is initialized with: TowerData for towers, CharacterData for characters.
/// </summary>
public interface IData
{
}
