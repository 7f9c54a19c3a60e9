/*
 * Shows a progress form on a background STA thread with its own message loop, leaving the caller's
 * thread free. CloseForm waits until that form has been shown, then closes it on its own thread
 * through Invoke.
 */
using System.Threading;
using System.Windows.Forms;
using VELLABEX.Nabivalka.PU6.Forms;

namespace VELLABEX.Nabivalka.PU6
{
  public class SplashForm
  {
    private string _splashScreenText;
    private UpdateProgressForm _splashForm;
    private readonly ManualResetEvent _formShown = new ManualResetEvent(false);

    public void ShowSplashScreen(string text)
    {
      _splashScreenText = text;

      // A second call while a form exists only replaces the stored text, which the open form never
      // reads.
      if (_splashForm != null)
        return;

      var thread = new Thread(ShowForm) { IsBackground = true };
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
    }

    private void ShowForm()
    {
      _splashForm = new UpdateProgressForm(_splashScreenText);
      _splashForm.Shown += delegate { _formShown.Set(); };
      Application.Run(_splashForm);
    }

    public void CloseForm()
    {
      // A short operation can end before the splash thread has shown the form.
      _formShown.WaitOne();
      _splashForm.Invoke(new CloseDelegate(CloseFormInternal));
    }

    private delegate void CloseDelegate();

    private void CloseFormInternal()
    {
      _splashForm.Close();
      // Clearing the field lets a later ShowSplashScreen start a new thread.
      _splashForm = null;
    }
  }
}
