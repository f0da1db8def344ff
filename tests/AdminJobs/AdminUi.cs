using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AuditTrail;
using com.dalrodor.databaseutil;
using LMView.Tests.Audit;

namespace LMView.Tests.AdminJobs
{
    /// <summary>
    /// Runs LMView's own handlers as a user does: on an STA thread of its own, a new main window
    /// (not shown) is made, the handler runs, and every dialog it opens is handed to the test's
    /// answer (on the same thread, by a timer that ticks inside the dialog's modal loop).
    /// </summary>
    internal static class AdminUi
    {
        public static readonly Database Db = AuditTestHelper.Db;
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Audit rows of a user and activity written since the time, newest first.</summary>
        public static List<string> AuditRows(User user, com.dalrodor.audittrail.enumActivity activity, DateTime since)
        {
            SortedList parameters = new SortedList { { "@u", user.getUid() }, { "@a", (int)activity }, { "@t", since.AddSeconds(-1) } };
            return Db.GetDataTable("SELECT new_value FROM audit_trail WHERE user_id = @u AND activity_id = @a AND activity_time >= @t ORDER BY audit_trail_id DESC", parameters)
                .Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToString(r[0])).ToList();
        }

        /// <summary>A new active user with one role.</summary>
        public static User NewUser(string role, string password)
        {
            User user = new User();
            user.setLoginID("j" + Guid.NewGuid().ToString("N").Substring(0, 12));
            user.setUserName("Job " + role);
            user.setActive(true);
            user.addRole(role);
            UserADO.getInstance().addUser(user, password);
            return UserADO.getInstance().getUser(user.getLoginID());
        }

        /// <summary>
        /// Logs the user in, runs body with a new main window and answer for each dialog that
        /// opens; returns the texts of the dialogs seen, in order.
        /// </summary>
        public static List<string> Run(User user, Action<global::LMView.LMView> body, Action<Form> answer)
        {
            if (user != null)
                ApplicationSystem.getCurrentStatus().login(user);
            MonoFileDialog.OpenInWorkingFolder();
            List<string> seen = new List<string>();
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                global::LMView.LMView window = null;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                HashSet<Form> handled = new HashSet<Form>();
                DateTime end = DateTime.Now.AddSeconds(60);
                timer.Tick += delegate
                {
                    // A dialog the test did not close in time is closed, so the job can end.
                    if (DateTime.Now > end)
                    {
                        error = error ?? new TimeoutException("dialog left open");
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                            if (form != window && !(form is Login))
                                form.Close();
                    }
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form == window || !form.Visible || handled.Contains(form))
                            continue;
                        handled.Add(form);
                        seen.Add(TextOf(form));
                        // Posted, so that a dialog the answer opens runs while the timer ticks on.
                        Form current = form;
                        form.BeginInvoke((Action)(() =>
                        {
                            try { answer(current); }
                            catch (Exception ex) { error = error ?? ex; current.Close(); }
                        }));
                    }
                };
                try
                {
                    window = new global::LMView.LMView();
                    ((System.Windows.Forms.Timer)Field(window, "autoLogoutTimer")).Stop();
                    timer.Start();
                    body(window);
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                }
                finally
                {
                    timer.Stop();
                    Application.RemoveMessageFilter(window);
                    if (window != null)
                        window.Dispose();
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (!ui.Join(120000))
                throw new TimeoutException("the job did not end: " + string.Join(" | ", seen));
            ApplicationSystem.logoff();
            if (error != null)
                throw new Exception("job failed after dialogs: " + string.Join(" | ", seen), error);
            return seen;
        }

        /// <summary>The message of a message box, else the form's title.</summary>
        public static string TextOf(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", Private);
            if (text != null)
                return (string)text.GetValue(form);
            if (form is MyMessageBox)
                return string.Join(" ", All(form).OfType<Label>().Select(l => l.Text));
            return form.Text;
        }

        public static bool IsMessageBox(Form form)
        {
            return form is MyMessageBox || form.GetType().Name == "MessageBoxForm";
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child))
                    yield return inner;
            }
        }

        /// <summary>Presses the dialog's accept button (OK, Yes), else closes it with OK.</summary>
        public static void Accept(Form form)
        {
            if (form.AcceptButton != null)
                form.AcceptButton.PerformClick();
            else
                Answer(form, DialogResult.OK);
        }

        /// <summary>Closes a message box, or any dialog, with the result.</summary>
        public static void Answer(Form form, DialogResult result)
        {
            form.DialogResult = result;
            form.Close();
        }

        /// <summary>Types a full path into a file dialog and presses its Save / Open button.</summary>
        public static void ChooseFile(Form form, string path)
        {
            object dialog = form.GetType().GetField("owner", Private).GetValue(form);
            Type type = typeof(FileDialog);
            ((ComboBox)type.GetField("fileNameComboBox", Private).GetValue(dialog)).Text = path;
            ((Button)type.GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
        }

        /// <summary>Types login and password into a dialog's text boxes and presses its OK; returns its message.</summary>
        public static string Fill(Form form, params string[] fieldsAndTexts)
        {
            for (int i = 0; i < fieldsAndTexts.Length; i += 2)
                Field<Control>(form, fieldsAndTexts[i]).Text = fieldsAndTexts[i + 1];
            return form.Text;
        }

        /// <summary>Logs in through the Login dialog; returns its message when it stays open.</summary>
        public static string LogIn(Form login, string loginId, string password)
        {
            Fill(login, "txtLoginID", loginId, "txtPassword", password);
            Click(login, "btnOK_Click");
            return Field<Label>(login, "lblMessage").Text;
        }

        public static object Field(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Private | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)Field(target, name);
        }

        /// <summary>Runs a private handler of the object as its menu item or button does.</summary>
        public static void Click(object target, string handler)
        {
            try
            {
                target.GetType().GetMethod(handler, Private).Invoke(target, new object[] { target, EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                throw new Exception(handler + " failed", e.InnerException);
            }
        }
    }
}
