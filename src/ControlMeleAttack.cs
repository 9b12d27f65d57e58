/*
 * Handles an on-screen attack button: pressing it sends messages to the root object and to the
 * player's "Graphic" child to start a cast, and the saved game mode picks a ranged-capable path or
 * a melee path. The player is found by tag at Start and again on the frame after OnSetPlayer is
 * called. While the button is held its texture is made invisible, and releasing it restores the
 * texture and clears cast-down. The "a" key copies the non-advanced path, but at 18 fps instead of
 * 16.
 */
using UnityEngine;

public class ControlMeleAttack : MonoBehaviour
{

		public GameObject player;
		public bool hasRanger;
		private bool hasCallPlayer;
		private bool isAdvancedMode;
		void Start ()
		{
				OnFindPlayer ();
		
				// GameMode 1, the mode with the separate venom button, is Advanced; any other value,
				// including a missing key, selects the non-advanced attack path.
				if (PlayerPrefs.GetInt ("GameMode", 0) == 1) {
						isAdvancedMode = true;
				} else {
						isAdvancedMode = false;
				}
		}
	
		private void OnFindPlayer ()
		{
				// When no object has the tag "player" this stays null, so Update and OnTouchBegan
				// send no attack messages until a later search finds one.
				player = GameObject.FindGameObjectWithTag ("player");
		}
	
		// Update is called once per frame
		void Update ()
		{
				// for easy test on PC
				if (player) {
						// Key press and release mirror OnTouchBegan and OnTouchEnded in
						// non-advanced mode, but the texture colour is left unchanged.
						if (Input.GetKeyDown ("a")) {
								transform.root.SendMessage ("OnSetRangerWeaponAfterFire");
								transform.root.SendMessage ("OnSetCastDown", true);
								player.transform.FindChild ("Graphic").SendMessage ("OnSetHasRanger", hasRanger);
								player.transform.FindChild ("Graphic").SendMessage ("OnSetRowNumber", 3);
								player.transform.FindChild ("Graphic").SendMessage ("OnSetFps", 18);
						}

						if (Input.GetKeyUp ("a")) {
								transform.root.SendMessage ("OnSetCastDown", false);
						}
				}
		
				// OnSetPlayer only raises this flag, so the search runs here on the next frame;
				// clearing the flag first makes each request search once.
				if (hasCallPlayer) {
						hasCallPlayer = false;
						OnFindPlayer ();
				}
		}

		private void OnTouchBegan ()
		{
				if (!isAdvancedMode) {
						if (player) {
								transform.root.SendMessage ("OnSetRangerWeaponAfterFire");				
								transform.root.SendMessage ("OnSetCastDown", true);
								// The stored hasRanger value goes through unchanged, so the
								// graphic's ranged state follows the last SetOnHasRanger call.
								player.transform.FindChild ("Graphic").SendMessage ("OnSetHasRanger", hasRanger);
								player.transform.FindChild ("Graphic").SendMessage ("OnSetRowNumber", 3);
								player.transform.FindChild ("Graphic").SendMessage ("OnSetFps", 16);
						}
				} else {
						if (player) {
								transform.root.SendMessage ("OnSetMeleeAttack");
								transform.root.SendMessage ("OnSetCastDown", true);
								// The advanced path sends false whatever hasRanger holds, and it
								// also clears the ranged-button state.
								player.transform.FindChild ("Graphic").SendMessage ("OnSetHasRanger", false);
								player.transform.FindChild ("Graphic").SendMessage ("OnRangedBttnTouched", false);
								player.transform.FindChild ("Graphic").SendMessage ("OnSetRowNumber", 3);
								player.transform.FindChild ("Graphic").SendMessage ("OnSetFps", 16);
						}
				}

				// Alpha 0 hides the button while it is held; OnTouchEnded sets alpha back to 1.
				transform.GetComponent<GUITexture> ().color = new Color (0.5f, 0.5f, 0.5f, 0f);
		}
	
		void OnTouchEnded ()
		{
				transform.GetComponent<GUITexture> ().color = new Color (0.5f, 0.5f, 0.5f, 1f);
				transform.root.SendMessage ("OnSetCastDown", false);
		}

		void OnTouchEndedAnyWhere ()
		{
		}

		public void SetOnHasRanger (bool hasRangeWeapon)
		{
				hasRanger = hasRangeWeapon;
		}
	
		public void OnSetPlayer ()
		{
				hasCallPlayer = true;
		}
}
