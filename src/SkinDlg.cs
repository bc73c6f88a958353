/// <summary>
/// Skin dialog with no behavior of its own beyond BaseDlg.
/// </summary>
public class SkinDlg : BaseDlg
{
}
