/*
 * Each time the panel is enabled it rewrites its message and both button captions, using the
 * full-lives wording when GameController reports exactly 5 lives and the offer of an extra life
 * otherwise.
 */
using UnityEngine;

public class AddLife : MonoBehaviour {

    public TextMesh messageText;
    public TextMesh acceptButtonText;
    public TextMesh declineButtonText;

    void OnEnable()
    {
        if (GameController.instance.lives == 5)
        {
            messageText.text = "Wow, you have all your \n lives. You're doing great!";
            acceptButtonText.text = "I'm Awesome";
            declineButtonText.text = "Goodbye";
        }
        else
        {
            messageText.text = "I see this level has \n got to you. Would you \n like an extra life?";
            acceptButtonText.text = "Absolutely!";
            declineButtonText.text = "Don't need it";
        }
    }
}
