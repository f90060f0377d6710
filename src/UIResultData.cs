/*
 * Holds the references for one row of the results table; UIResultsController fills these rows and
 * shows or hides them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIResultData : MonoBehaviour
{
	public TextMeshProUGUI Title;
	public List<TextMeshProUGUI> Results;
	public Image Background;
	public Image Flag;
}
