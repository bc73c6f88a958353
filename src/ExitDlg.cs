/// <summary>
/// Exit dialog with no behavior of its own beyond BaseDlg.
/// </summary>
public class ExitDlg : BaseDlg
{
}
