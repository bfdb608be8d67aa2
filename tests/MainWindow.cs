/*
 * Builds a usable main window for tests without running its real constructor. Start runs the
 * application's InitMain once per process with silent arguments and a temporary config folder.
 * Create then calls Start, allocates a blank FormPersonal2, runs Form's constructor, sets the
 * form's field initial values by reflection and replays the constructor's own steps up to the
 * installer-file check. Set, Get and Call reach private fields, properties and methods, here and
 * from tests, and Call rethrows the invoked method's own exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Entities.Collections;
using TachoPlus.Infringements;
using TachoPlus.Personal;
using TachoPlus.Properties;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The main window behind its installer-file check (in force): the form is created without its constructor,
    /// its field initializers and InitializeComponent run, then what the constructor does before the check; the
    /// tests then call the window's own handlers and methods.
    /// </summary>
    internal static class MainWindow
    {
        /// <summary>
        /// Matches members of any visibility, static or instance; every lookup below uses it.
        /// </summary>
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Per-process flag; it is set only after InitMain returns, so a Start that throws leaves
        /// it false and the next Start tries again.
        /// </summary>
        private static bool _started;

        /// <summary>MainApp.InitMain as Main runs it (once a test run), with the given extra arguments.</summary>
        internal static void Start(params string[] args)
        {
            // Later calls are ignored even when they pass different arguments, so only the first
            // caller's arguments ever reach InitMain.
            if (_started) return;
            // Only when the variable is unset: anything that resolves its config folder through
            // XDG_CONFIG_HOME gets a new, empty directory, unique through the GUID.
            if (Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") == null)
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "tp-main-" + Guid.NewGuid().ToString("N")));
            // "-silent" always comes first and the extra arguments follow; for example,
            // Start("-x") passes { "-silent", "-x" }.
            MainApp.InitMain(new[] { "-silent" }.Concat(args).ToArray());
            _started = true;
        }

        internal static FormPersonal2 Create()
        {
            Start();
            // GetUninitializedObject runs no constructor and no field initializer, so every field
            // starts at null or zero until the steps below fill it.
            var f = (FormPersonal2)FormatterServices.GetUninitializedObject(typeof(FormPersonal2));
            // Runs Form's parameterless constructor on the existing instance, so the base form is
            // set up before InitializeComponent adds controls to it.
            typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(f, null);
            // FormPersonal2.cs's field initializers
            Set(f, "_iSpots", new PanelSpots()); Set(f, "_ScaleSpots", new PanelSpots());
            Set(f, "_infSpots", new PanelSpots()); Set(f, "_mSpots", new PanelSpots());
            Set(f, "_followFlags", new ArrayList()); Set(f, "_datelist", new List<DateTime>());
            Set(f, "filenames", new[] { "", "", "", "", "", "", "" }); Set(f, "DayPosYs", new List<int>());
            Set(f, "downloadDate", DateTime.MinValue); Set(f, "_cAnfang", DateTime.MinValue); Set(f, "_cEnde", DateTime.MinValue);
            Set(f, "_cursorLine", Rectangle.Empty); Set(f, "_pn_zf_mouseLastCatch", Rectangle.Empty);
            Set(f, "_pn_zf_mouseLastDay", DateTime.MinValue);
            Set(f, "_viewModeCurrent", GaltaFen.DataContract.DayGraphics.ViewModes.Leaves); Set(f, "_isDataSaved", true);
            // These values must match the form's own initializers; a field left out here stays
            // null or zero.
            Set(f, "_eventListLine", -1); Set(f, "_eventCorrLine", -1);

            // The constructor up to the installer-file check.
            f.AutoScaleDimensions = new SizeF(6F, 13F);
            // Creates the designer controls; the Get calls below for pn_cursorLine and
            // toolStripContainer1 would return null before this.
            Call(f, "InitializeComponent");
            f.AllowDrop = true;
            Call(f, "menuSet1");
            var pMenu = new DradeVik.Tplus.controls.PersonalMenuControl();
            Set(f, "pMenu", pMenu);
            f.Controls.Add(pMenu);
            pMenu.Visible = false;
            f.Text = MainProperties.ApplicationName;
            Get<Control>(f, "pn_cursorLine").Visible = false;
            Set(f, "_events", new EventsCollection(100));
            Illustrator.SetShowWeekTotalsOptions(GaltaFen.DataContract.DayGraphics.ViewModes.Leaves);
            // The delegate type is read from the field itself, so OnDataScanned is bound with
            // whatever signature that field declares; CreateDelegate throws if the method does not
            // match.
            Set(f, "_callBackDataScanned", Delegate.CreateDelegate(typeof(FormPersonal2).GetField("_callBackDataScanned", Any).FieldType, f, "OnDataScanned"));
            Set(f, "_callBackScanFormHidden", Delegate.CreateDelegate(typeof(EventHandler), f, "CardReaderForm_VisibleChanged"));
            Get<Control>(f, "toolStripContainer1").Visible = false;
            return f;
        }

        internal static void Set(object target, string name, object value)
        {
            FieldInfo fi = null;
            // Walks from the runtime type up through its base types, because GetField on a derived
            // type does not return a base type's private fields; the first match wins.
            for (Type t = target.GetType(); fi == null && t != null; t = t.BaseType) fi = t.GetField(name, Any);
            if (fi != null) { fi.SetValue(target, value); return; }
            // No field of that name: falls back to a property; GetProperty returns null when none
            // exists, which ends in a NullReferenceException.
            target.GetType().GetProperty(name, Any).SetValue(target, value);
        }

        internal static T Get<T>(object target, string name)
        {
            FieldInfo fi = null;
            for (Type t = target.GetType(); fi == null && t != null; t = t.BaseType) fi = t.GetField(name, Any);
            // Same lookup as Set; the cast throws InvalidCastException when T does not match the
            // stored value.
            return (T)(fi != null ? fi.GetValue(target) : target.GetType().GetProperty(name, Any).GetValue(target));
        }

        /// <summary>Calls a method of the window (or any object) by name, rethrowing what it throws.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            // Passing a Type selects its static methods; those are invoked with a null target.
            Type type = target as Type ?? target.GetType();
            // Overloads are told apart only by parameter count; among equals, the one with the
            // fewest by-ref parameters is taken, and First throws when none matches.
            MethodInfo m = type.GetMethods(Any).Where(x => x.Name == name && x.GetParameters().Length == args.Length)
                .OrderBy(x => x.GetParameters().Count(p => p.ParameterType.IsByRef)).First();
            try { return m.Invoke(target is Type ? null : target, args); }
            catch (TargetInvocationException e)
            {
                // Rethrows the inner exception with its original stack trace, so tests see the
                // method's own exception instead of TargetInvocationException.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
