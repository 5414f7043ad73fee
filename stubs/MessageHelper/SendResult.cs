// Stand-in for MessageHelper.SendResult (from the feedback-mail package): how sending a message went.
namespace MessageHelper
{
	public enum SendResult
	{
		SUCCESSFUL,
		INVALID_EMAIL,
		CAPTCHA_NOT_MATCH,
		FIELDS_EMPTY,
		OTHER
	}
}
