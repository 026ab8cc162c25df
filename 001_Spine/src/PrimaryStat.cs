/// <summary>
/// The top stat bar under the name its callers use: PrimaryStat.Show/Hide are Menu_PrimaryBar's.
/// </summary>
public class PrimaryStat : Menu_PrimaryBar
{
}
