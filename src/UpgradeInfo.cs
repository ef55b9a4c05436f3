/// <summary>
/// Plain record for one upgrade row: its id and parsed parameter.
/// </summary>
public class UpgradeInfo 
{
    public int id;
    
    public float parameter;
}
