/*
 * Shows the game's lose dialog by activating loseDialog when LoseDialog is called.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

public GameObject loseDialog;

public void LoseDialog(){

	loseDialog.SetActive(true);
}

}
