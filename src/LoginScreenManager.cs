/*
 * Handles the sign-up and sign-in form against GameSparks. Each button shows the loading screen
 * and sends a registration or authentication request. In the callback it hides the loading screen
 * and either shows the server's error text in the message panel or moves on. A successful sign-in
 * stores the credentials in PlayerPrefs and hands control to LoginManager, choosing first-time or
 * returning setup. A successful sign-up only tells the user to sign in, and
 * MessagePanelCloseButton returns the user to the form.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
public class LoginScreenManager : MonoBehaviour
{
    public GameObject signIn_signupScreen, signIn_signupPanel, messagePanel, loadingScreen;
    public InputField emailInput, password, displayname;
    public Text messagebox;
    public Text messagePanelBox;
    bool isRegisteredSuccessfully;
	// Use this for initialization
	void Start ()
    {
        
        Game.Logging("Email id " + PlayerPrefs.GetString("emailid"));

    }
    public void SignUpButton()
    {
        // Only the display name is checked here; the email and password are left for the server to
        // reject.
        if (displayname.text == string.Empty)
        {
            messagebox.text = "Please Enter Display Name";
            return;
        }
        Game.Logging("SignUp Clicked");
        this.loadingScreen.SetActive(true);
        this.loadingScreen.GetComponent<LoadingScript>().SetMessage("Setting up your account...");
        // The email field is sent as the user name.
        new RegistrationRequest().SetUserName(emailInput.text).SetPassword(password.text).SetDisplayName(displayname.text).Send((AR) =>
        {
            if (AR.HasErrors)
            {
                this.loadingScreen.SetActive(false);
                this.signIn_signupPanel.SetActive(false);
                this.messagePanel.SetActive(true);
                 GSData _data = AR.Errors;       
                // The server's error object is read for its DETAILS entry, which becomes the panel
                // text.
                this.messagePanelBox.text = _data.GetString("DETAILS");
                
                Game.Logging("AR response signup" + AR.JSONString);
            }
            else
            {
                this.loadingScreen.SetActive(false);
                // This is recorded so that MessagePanelCloseButton can still reopen the form.
                this.isRegisteredSuccessfully = true;
                this.signIn_signupPanel.SetActive(false);
                this.messagePanel.SetActive(true);
                this.messagePanelBox.text = "Registered Successfully \n\nPlease SignIn  to   \ncontinue";
                Game.Logging("Worked");
            }

        }
);
    }
    void SignUpCallBack()
    {
    }
    public void SignInButton()
    {
        this.loadingScreen.SetActive(true);
        this.loadingScreen.GetComponent<LoadingScript>().SetMessage("SigningIn.....");
        new AuthenticationRequest().SetUserName(emailInput.text).SetPassword(password.text).Send((AR) =>
        {
            if (AR.HasErrors)
            {
                this.loadingScreen.SetActive(false);
                this.signIn_signupPanel.SetActive(false);
                this.messagePanel.SetActive(true);
                GSData _data = AR.Errors;
                this.messagePanelBox.text = _data.GetString("DETAILS");
                Game.Logging("AR response" + AR.JSONString);



            }
            else
            {
                PlayerPrefs.SetString("emailid", emailInput.text);
                PlayerPrefs.SetString("password", password.text);
                // NewPlayer picks the setup path; both branches close the form and mark
                // LoginManager as logged in before calling it.
                if (AR.NewPlayer.Value == false)
                {
                    this.signIn_signupScreen.SetActive(false);
                    LoginManager.instance.isLogin = true;
                    LoginManager.instance.SetupOfFurtherLogin();
                }
                else
                {
                    this.signIn_signupScreen.SetActive(false);
                    LoginManager.instance.isLogin = true;
                    LoginManager.instance._SetupOfFirstTimeLogin();

                }
                Game.Logging("Worked");
            }

        }


            );
    }

    void SignInCallBack()
    {
    }
    public void MessagePanelCloseButton()
    {
        // Before login, closing the panel always brings back the form with the email and password
        // cleared. After login it does so only if a registration succeeded in this session, and
        // otherwise the panel stays open.
        if (!LoginManager.instance.isLogin)
        {
            this.messagePanel.SetActive(false);
            this.signIn_signupPanel.SetActive(true);
            this.emailInput.text = string.Empty;
            this.password.text = string.Empty;

        }
        else
        {
            if (isRegisteredSuccessfully)
            {
                this.messagePanel.SetActive(false);
                this.signIn_signupPanel.SetActive(true);
                this.emailInput.text = string.Empty;
                this.password.text = string.Empty;
            }
        }

    }


	
}
