/*
 * Watches every Unity log message while enabled, storing the latest text and stack trace; a
 * message containing "Exception" or "exception" sets isException and requests quitting.
 */
using UnityEngine;

public class ExceptionHandler : MonoBehaviour
{	
	
	public bool isException = false;
	public string output = string.Empty;
	public string stack = string.Empty;
	private string[] exc = { "Exception", "exception" };

	
    private void OnEnable()
    {
        Application.logMessageReceived += HandleLog;
    }
 
    /// <summary>
    /// Unsubscribing pairs with OnEnable so the static log event stops calling a disabled
    /// component.
    /// </summary>
    private void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }
 
    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        //Not all log messages are errors, so we need to check for the 'Exception' text
        output = logString;
        stack = stackTrace;
        if (output.Contains(exc[0]) || output.Contains(exc[1]))
        {
            Application.Quit();
            isException = true;
        }
        else
        {
			
            isException = false;
        }
    }
}
