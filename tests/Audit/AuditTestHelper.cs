/*
 * Static helpers for the audit tests: a database handle on the audit schema, fresh users added
 * through UserADO, and reflection-only access to Windows Forms. Forms are created by name from the
 * AuditTrail assembly and shown with ShowForm. Their private controls are read or set with Field,
 * Text, SetText and Cell. Clicks call their private handlers, and CloseForm disposes them. An
 * action that opens message boxes should go through DismissingMessageBoxes, or a box would block
 * the test.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using AuditTrail;
using com.dalrodor.databaseutil;
using MySql.Data.MySqlClient;

namespace LMView.Tests.Audit
{
    /// <summary>
    /// Shared by the audit tests: a direct view of lmaudittrailmd, fresh users, and access to the
    /// forms. The test project references no System.Windows.Forms, so forms are reached by reflection.
    /// </summary>
    internal static class AuditTestHelper
    {
        /// <summary>
        /// One shared handle with a fixed connection string; every Scalar call goes through it.
        /// </summary>
        public static readonly Database Db = new Database(typeof(MySqlConnection),
            "SERVER=localhost; PORT=3307; DATABASE=lmaudittrailmd; UID=lmaudittrailmd; PASSWORD=YOUR_DB_PASSWORD;");

        /// <summary>
        /// The Windows Forms assembly is reached through the base class of AuditTrail.Login,
        /// because no Forms type can be named here.
        /// </summary>
        private static readonly Assembly winForms = typeof(UserADO).Assembly.GetType("AuditTrail.Login").BaseType.Assembly;
        /// <summary>
        /// Field and CallPrivate only see non-public instance members. A public or static name
        /// finds nothing, and the next call then throws NullReferenceException.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static object Scalar(string sql, params object[] nameValues)
        {
            // Arguments come in name/value pairs. For example, ("@id", 5) becomes one parameter.
            // An odd count throws IndexOutOfRangeException, and a repeated name makes
            // SortedList.Add throw.
            SortedList parameters = new SortedList();
            for (int i = 0; i < nameValues.Length; i += 2)
                parameters.Add(nameValues[i], nameValues[i + 1]);
            return Db.ExecuteScalar(sql, parameters);
        }

        /// <summary>A new active user with one role, added through UserADO.</summary>
        public static User NewUser(string role, string password)
        {
            User user = new User();
            // The login ID is "t" plus 12 hex digits, 13 characters in all, so each call adds a
            // distinct user.
            user.setLoginID("t" + Guid.NewGuid().ToString("N").Substring(0, 12));
            user.setUserName("Test " + role);
            user.setEmail("t@example.org");
            user.setDept("QA");
            user.setDesignation("Tester");
            user.setActive(true);
            user.addRole(role);
            UserADO.getInstance().addUser(user, password);
            return user;
        }

        public static void LoginAdmin()
        {
            // Logs admin into the process-wide application status that the forms read.
            ApplicationSystem.getCurrentStatus().login(UserADO.getInstance().getUser("admin"));
        }

        /// <summary>Creates a form of 001 and shows it (non-modal) under Xvfb.</summary>
        public static object ShowForm(string name, params object[] args)
        {
            // The name is looked up in the AuditTrail namespace, and args go to its constructor.
            // An unknown name gives a null type, and CreateInstance throws.
            object form = Activator.CreateInstance(typeof(UserADO).Assembly.GetType("AuditTrail." + name), args);
            form.GetType().GetMethod("Show", Type.EmptyTypes).Invoke(form, null);
            // Lets the newly shown form handle its pending messages before the test touches it.
            DoEvents();
            return form;
        }

        public static void CloseForm(object form)
        {
            // Dispose is used rather than Close.
            form.GetType().GetMethod("Dispose", Type.EmptyTypes).Invoke(form, null);
        }

        public static void DoEvents()
        {
            winForms.GetType("System.Windows.Forms.Application").GetMethod("DoEvents").Invoke(null, null);
        }

        public static object Field(object form, string name)
        {
            return form.GetType().GetField(name, Private).GetValue(form);
        }

        public static object Get(object target, string property)
        {
            return target.GetType().GetProperty(property).GetValue(target);
        }

        public static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property).SetValue(target, value);
        }

        public static object Cell(object grid, int row, int col)
        {
            // Takes the grid's Rows list by row, then that row's Cells list by col, and returns
            // the cell object itself.
            return ((IList)Get(((IList)Get(grid, "Rows"))[row], "Cells"))[col];
        }

        public static string Text(object form, string field)
        {
            return (string)Get(Field(form, field), "Text");
        }

        public static void SetText(object form, string field, string text)
        {
            Set(Field(form, field), "Text", text);
        }

        /// <summary>Runs a private event handler of the form, as its button does.</summary>
        public static void Click(object form, string handler)
        {
            // The handler gets the form as sender and EventArgs.Empty. It must be a private
            // instance method taking those two arguments.
            CallPrivate(form, handler, form, EventArgs.Empty);
        }

        /// <summary>Calls a private method of the object.</summary>
        public static object CallPrivate(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Private).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the invoked method's own exception, so tests see it instead of the
                // reflection wrapper.
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Runs an action that ends with a message box, closing each box it opens (they block under Xvfb);
        /// returns the text of the last one.
        /// </summary>
        public static string DismissingMessageBoxes(Action action)
        {
            string text = null;
            Type application = winForms.GetType("System.Windows.Forms.Application");
            // A Forms timer ticks from the UI message loop, which a modal box keeps running, so it
            // fires while the action is blocked.
            object timer = Activator.CreateInstance(winForms.GetType("System.Windows.Forms.Timer"));
            Set(timer, "Interval", 200);
            timer.GetType().GetEvent("Tick").AddEventHandler(timer, new EventHandler(delegate
            {
                // OpenForms is copied first, because closing a form changes that collection during
                // the loop.
                foreach (object form in ((IEnumerable)application.GetProperty("OpenForms").GetValue(null)).Cast<object>().ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        // Uses the box's private message field when it has one, or else its Text.
                        // Each box closed overwrites the value, so the last one wins.
                        text = (string)form.GetType().GetField("msgbox_text", Private)?.GetValue(form) ?? (string)Get(form, "Text");
                        form.GetType().GetMethod("Close").Invoke(form, null);
                    }
                }
            }));
            Set(timer, "Enabled", true);
            try
            {
                action();
            }
            finally
            {
                // Stopped even if the action throws. A box opened after this point is not closed.
                Set(timer, "Enabled", false);
            }
            // Null when no message box was seen.
            return text;
        }
    }
}
