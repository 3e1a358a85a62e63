/*
 * Each frame, moves the object forward at walk or run speed while the touch controller's vertical
 * axis exceeds 0.5 or W is held, and sets animator parameters to match. Forward movement is
 * skipped while UIController reports firing, and it disables the shoot button. The shoot button is
 * re-enabled and the movement animations are cleared only when the axis is zero or below -0.5 and
 * no W, A, S or D key is held.
 */
using UnityEngine;

public class CustomMovement : MonoBehaviour {
    public TouchController controller;
    public GameObject CharacterMesh;
    public Animator CharacterAnimator;
    public float WalkSpeed;
    public float RunSpeed;
    public GameObject UiController;


    void Start()
	{
        // Update dereferences both fields, so these lookups must succeed before the first frame.
        controller = GameObject.Find("CONTROL-FREAK").GetComponent<TouchController> ();
        CharacterAnimator = CharacterMesh.GetComponent<Animator> ();
    }

    void Update()
	{
        if (controller.GetAxis("Vertical") > 0.5f || Input.GetKey("w"))
        {
            if (!UiController.GetComponent<UIController>().isFiring)
            {
                UiController.GetComponent<UIController>().UI_ShootButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
                if (!UIController.isRun)
                {
                    transform.Translate(0, 0, WalkSpeed * Time.deltaTime);
                }
                if (UIController.isRun)
                {
                    transform.Translate(0, 0, RunSpeed * Time.deltaTime);
                    // Set again on every running frame.
                    CameraEffects.shake = .5f;
                }
                CharacterAnimator.SetFloat("SpeedF", 1f);
                CharacterAnimator.SetBool("RunForward", UIController.isRun);
                CharacterAnimator.SetBool("isWeapon", UIController.isWeapon);
            }
        }
        // An axis value such as 0.3 or -0.2, with no key held, matches neither branch, so the
        // animator keeps its previous state.
        if(controller.GetAxis("Vertical") == 0 || controller.GetAxis("Vertical") < -0.5f)
        {
            if (!Input.GetKey("w") && !Input.GetKey("s") && !Input.GetKey("a") && !Input.GetKey("d"))
            {
                CharacterAnimator.SetFloat("SpeedF", 0f);
                CharacterAnimator.SetBool("WalkBackward", false);
                CharacterAnimator.SetBool("WalkLeft", false);
                CharacterAnimator.SetBool("WalkRight", false);
                CharacterAnimator.SetBool("RunForward", false);
                CharacterAnimator.SetBool("isWeapon", UIController.isWeapon);
                UiController.GetComponent<UIController>().UI_ShootButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
            }

        }
    }
}
