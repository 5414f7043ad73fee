/*
 * Sends player feedback as an HTTP GET to a mail script and shows the result. JustOpened must run
 * first, since it looks up the status text, inputs and buttons that submitForm and updateStatus
 * use. SubmitFeedback starts submitForm, which disables both buttons, builds and awaits the
 * request, stores a SendResult, and passes it to updateStatus to set the message and re-enable
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Security.Cryptography;

//using Captcha;

using MessageHelper;

public class FeedbackForm : MonoBehaviour
{
	GameController gc;

	public GameObject mainMenu;
	
	InputField feedbackName;
	InputField feedbackEmail;
	public InputField feedbackText;
	
	public Button sendButton;
	public Button closeButton;

	Text feedbackStatus;

	bool sent = false;
	
	SendResult uploadReturn;

	private const string allowedChars = "ABCDEFGHJKLMNOPQRSTUVWXYZ0123456789";
	
	public bool isRunning = false;
	
	private const string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server

	private const string mailScriptURL = "http://feedback.example/MailScript.php";

	void Awake()
	{
		gc = GameController.gameController;
	}
//---

	void Start () 
	{
	}
//---

	public void JustOpened()
	{
		feedbackStatus = transform.FindChild("FeedbackStatus").GetComponent<Text>();
		feedbackName = transform.Find("FeedbackName").GetComponent<InputField>();
		feedbackEmail = transform.Find("FeedbackEmail").GetComponent<InputField>();
		feedbackText = transform.FindChild("Scroll View").transform.FindChild("Viewport").transform.Find("FeedbackInput").GetComponent<InputField>();

		sendButton = transform.Find("FeedbackSendButton").GetComponent<Button>();
		closeButton = transform.Find("FeedbackCloseButton").GetComponent<Button>();
		
		sendButton.interactable = true;
		
		feedbackStatus.text = string.Empty;
	}
//---

	public void SubmitFeedback()
	{
		StartCoroutine(submitForm());
	}
//---
	
	IEnumerator submitForm() 
	{
		bool error = false;
		
		isRunning = true;
		sendButton.interactable = false;
		closeButton.interactable = false;

		// An empty message sets FIELDS_EMPTY and skips the request entirely; updateStatus then
		// re-enables both buttons.
		if (string.IsNullOrEmpty(feedbackText.text))
		{
			uploadReturn = SendResult.FIELDS_EMPTY;
			error = true;
		}
		
		if (!error)
		{
			// The hash is an MD5 of a fixed string followed by secretKey, so it never depends on
			// what the user typed.
			string hash = MailUtils.getMD5("user@user.comFeedback" + secretKey);

			string myName = "User";
			string myEmail = "user@user.com";
			
			string randLetters = string.Empty;
			int i = 0;
			while (i < 6)
			{
				int letNum = UnityEngine.Random.Range(0, 26);
				char let = (char)(97 + letNum);
				
				randLetters += let;
				
				i++;
			}
			
			string subj = "Feedback";
			// Only the message parameter carries the user's name, email, game version and text,
			// joined with newlines and URL-escaped; the email and name parameters are fixed values
			// and are not escaped.
			string url = mailScriptURL + "?message=" + WWW.EscapeURL(feedbackName.text + "\n" + feedbackEmail.text + "\n\n" + gc.version + " - " + gc.versionDate + "\n\n" + feedbackText.text) 
				+ "&subject=" + WWW.EscapeURL(subj) 
				+ "&email=" + myEmail 
				+ "&name=" + myName 
				+ "&hash=" + hash;

			WWW www = new WWW(url);
			// The coroutine suspends until the request completes; any error text yields OTHER, and
			// otherwise SUCCESSFUL is set without reading the response body.
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.error);	
				
				uploadReturn = SendResult.OTHER;
			} 
			else 
			{
				uploadReturn = SendResult.SUCCESSFUL;
			}
			
		}
		
		updateStatus();

		isRunning = false;
	}
//---

	void updateStatus()
	{
		// On success the send button stays disabled and the message is cleared, so the same text
		// cannot be sent again; every other result re-enables both buttons, and OTHER falls to the
		// default message.
		switch (uploadReturn) 
		{ 
		case SendResult.SUCCESSFUL:
			feedbackStatus.text = "Successfully sent";
			
			closeButton.interactable = true;

			feedbackText.text = string.Empty;
			break;
		case SendResult.INVALID_EMAIL:
			feedbackStatus.text = "Invalid E-Mail";
			
			sendButton.interactable = true;
			closeButton.interactable = true;
			break;
		case SendResult.CAPTCHA_NOT_MATCH:
			feedbackStatus.text = "Captcha does not match";
			
			sendButton.interactable = true;
			closeButton.interactable = true;
			break;
		case SendResult.FIELDS_EMPTY:
			feedbackStatus.text = "Message field must be filled in";
			
			sendButton.interactable = true;
			closeButton.interactable = true;
			break;
		default:
			feedbackStatus.text = "An error has occurred";
			
			sendButton.interactable = true;
			closeButton.interactable = true;
			break;			
		}
	}
//---
}
