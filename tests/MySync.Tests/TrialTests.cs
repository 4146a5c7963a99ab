using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using MySync;
using Xunit;

public class TrialTests
{
    // Help > Register as Form1 runs it: a name and a code go to the licence server, which refuses,
    // so Form1 answers that there is no licence and does not become registered.
    [Fact]
    public void RegisterWithNameAndCodeIsRefused()
    {
        Form1 form1 = (Form1)FormatterServices.GetUninitializedObject(typeof(Form1));
        GC.SuppressFinalize(form1);
        FieldInfo registerState = typeof(Form1).GetField("registerState", BindingFlags.NonPublic | BindingFlags.Instance);
        registerState.SetValue(form1, true);
        int exitCode = 0;
        bool messageShown = false;
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
            {
                RegisterSync reg = f as RegisterSync;
                if (reg != null && reg.Visible)
                {
                    reg.textBoxUserName.Text = "A User";
                    reg.textBoxRegCode.Text = "1234-5678";
                    reg.buttonOk.PerformClick();
                    exitCode = reg.exitCode;
                    return;
                }
                if (reg == null && f.Visible && f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) != null)
                {
                    messageShown = true;
                    f.Close();
                    return;
                }
            }
        };
        timer.Start();
        typeof(Form1).GetMethod("registerToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(form1, new object[] { null, null });
        timer.Stop();
        Assert.True(exitCode < 0);
        Assert.True(messageShown);
        Assert.False((bool)registerState.GetValue(form1));
    }
}
