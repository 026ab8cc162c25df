/// <summary>
/// Attack-damage upgrade placed on the template button in column 0. The saved level rises before
/// the base call saves it.
/// </summary>
public class Button_AttackUpgrade : AttributeUpgrade {
	protected override void Awake ()
	{
		base.Awake();
		Init(PlayerData.defaultData.attackDmgLevel, GameDatabase.active.attackDamageUpgrade,
					"Attack Damage",
					"Increase Attack Damage", "upgrade_atk");
	}
	
	public override void OnUpgrade ()
	{
		PlayerData.defaultData.attackDmgLevel ++;
		base.OnUpgrade();
	}
}
