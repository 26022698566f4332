/*
 * Styles the failure screen in one of two looks. GoRed and GoYellow each write a randomly picked
 * message into GameController's failure text, colour that text, the title and the button
 * background to match, and show the matching face while hiding the other. Each colour has its own
 * message pool, and the methods share no changing state, so either can be called any number of
 * times in any order.
 */
using UnityEngine;

public class FailedScreen : MonoBehaviour {

    public GameObject yellowFace;
    public GameObject redFace;
    public SpriteRenderer buttonBackground;

    /// <summary>
    /// Colour components run from 0 to 1, so this yellow is full red, 86 percent green, no blue and
    /// fully opaque.
    /// </summary>
    Color yellow = new Color(1, .86f, 0, 1);
    Color red = new Color(1, 0, 0, 1);

    /// <summary>
    /// Message pool for the red look; each \n breaks the message onto a new line.
    /// </summary>
    string[] redMessages = new string[]
    {
        "If at first you don't \n succeed. Try, try again.",
        "Without failure, there \n is no success.",
        "The only true failure \n is to quit trying.",
        "Don't feel bad. Many \n others have trouble \n with this level too.",
        "Winning every level \n wouldn't be very fun \n now would it?",
        "Okay, now that you've \n learned what doesn't work, \n figure out what does.",
        "Everyone fails sometimes. \n Not everyone keeps trying.",
        "Wow, this level is hard. \n Keep trying.",
        "Maybe if you try one \n more time, you will \n beat this level.",
        "That was just unlucky. \n you'll do better \n next time.",
        "Don't cry because its \n over. Smile because it \n happened.    -Dr. Seuss",
        "A goal is not always meant \n to be reached, it often \n serves simply as something \n to aim at.  -Bruce Lee",
        "It's not the size of the \n dog in the fight, it's \n the size of the fight \n in the dog. -Mark Twain",
        "While I though that I \n was learning how to live, \n I have been learning how \n to die. -Leonardo da Vinci"
    };
    /// <summary>
    /// Message pool for the yellow look, kept separate from the red pool.
    /// </summary>
    string[] yellowMessages = new string[]
    {
        "Don't give up. \n Know your strengths.",
        "Maybe you should use \n one of those skip things.",
        "As long as this screen \n is yellow, you've got \n lives left.",
        "How many lives are \n you going lose \n on this round?",
        "Maybe you zigged \n where your should \n have zagged.",
        "You know, those \n green bits are expensive. \n If you keep breaking \n them you will have to \n be penalized.",
        "Keep trying. You'll \n get a helpful power-up \n very soon.",
        "Don't forget to take \n a break. Sometimes a \n fresh look is all \n it takes.",
        "Did you know that \n there are 5148 unique \n levels in this game?",
        "Do or do not. \n There is no try. \n \n -Yoda",
        "Time you enjoy wasting \n is not wasted time.",
        "You have to learn the \n rules of the game. And \n then you have to play \n better than anyone else. \n -Albert Einstein",
        "TIP: Upgrade the accelerate \n countdown as soon \n as you can.",
        "Insanity is doing the same \n thing over and over again \n and expecting different \n results.  -Albert Einstein",
        "Simplicity is the \n ultimate sophistication. \n -Leonardo da Vinci"
    };

    void GoRed()
    {
        GameController.instance.failedMessageText.text = GetRedMessage();
        GameController.instance.failedText.color = red;
        GameController.instance.failedMessageText.color = red;
        buttonBackground.color = red;
        // Both faces are set explicitly, so whichever look came before, exactly one face ends up
        // showing.
        yellowFace.SetActive(false);
        redFace.SetActive(true);
    }

    void GoYellow()
    {
        GameController.instance.failedMessageText.text = GetYellowMessage();
        GameController.instance.failedText.color = yellow;
        GameController.instance.failedMessageText.color = yellow;
        buttonBackground.color = yellow;
        yellowFace.SetActive(true);
        redFace.SetActive(false);
    }

    string GetRedMessage()
    {
        // The int overload of Random.Range excludes its upper bound, so any index from 0 to the
        // last message can be picked and none past the end; adding or removing messages needs no
        // other change.
        int rand = Random.Range(0, redMessages.Length);
        return redMessages[rand];
    }

    string GetYellowMessage()
    {
        int rand = Random.Range(0, yellowMessages.Length);
        return yellowMessages[rand];
    }
}
