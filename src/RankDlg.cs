/*
 * Declares a dialog type that adds no members to BaseDlg.
 */
using UnityEngine;

public class RankDlg : BaseDlg
{
}
