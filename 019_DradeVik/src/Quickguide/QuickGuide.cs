/*
 * A step-by-step introduction laid over a form: each step (Descriptions) points at one control of
 * the form and explains it. "Weiter" goes to the next step; after the last one (or at once, when
 * there are none) the guide raises GuideFinished, takes itself off the form and is disposed, so a
 * caller can chain the next guide on either event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;

namespace Quickguide
{
    /// <summary>One step of a guide: the control it is about and what is said about it.</summary>
    public class Descriptions
    {
        public Descriptions(Control target, string text)
        {
            Target = target;
            Text = text;
        }

        public Control Target { get; private set; }

        public string Text { get; private set; }
    }

    public class QuickGuide : UserControl
    {
        private readonly Form _owner;
        private readonly List<Descriptions> _steps;
        private readonly Label _label;
        private readonly Button _buttonNext;
        private readonly Button _buttonClose;
        private int _step;

        public QuickGuide(Form owner, List<Descriptions> steps)
        {
            _owner = owner;
            _steps = steps ?? new List<Descriptions>();
            BackColor = Color.FromArgb(64, 64, 64);

            Panel box = new Panel { BackColor = Color.LightYellow, BorderStyle = BorderStyle.FixedSingle, Size = new Size(360, 140) };
            _label = new Label { AutoSize = false, Bounds = new Rectangle(8, 8, 342, 90) };
            _buttonNext = new Button { Text = TextResources.GetText("QuickGuide.Next", "Weiter"), Bounds = new Rectangle(184, 106, 80, 25) };
            _buttonClose = new Button { Text = TextResources.GetText("QuickGuide.Close", "Beenden"), Bounds = new Rectangle(270, 106, 80, 25) };
            _buttonNext.Click += (sender, e) => ShowStep(_step + 1);
            _buttonClose.Click += (sender, e) => Finish();
            box.Controls.AddRange(new Control[] { _label, _buttonNext, _buttonClose });
            Controls.Add(box);
            Resize += (sender, e) => PlaceBox(box);
            // The first step is shown once the caller's current handler has finished, so a
            // GuideFinished handler attached right after Show still hears a guide without steps.
            VisibleChanged += (sender, e) =>
            {
                if (Visible && !_started && IsHandleCreated)
                {
                    _started = true;
                    BeginInvoke(new MethodInvoker(() => ShowStep(0)));
                }
            };
        }

        /// <summary>Raised once, after the last step.</summary>
        public event EventHandler GuideFinished;

        private void ShowStep(int step)
        {
            _step = step;
            if (_step >= _steps.Count)
            {
                Finish();
                return;
            }
            _label.Text = _steps[_step].Text;
            _buttonNext.Text = _step == _steps.Count - 1 ? TextResources.GetText("QuickGuide.Finish", "Fertig") : TextResources.GetText("QuickGuide.Next", "Weiter");
            PlaceBox(Controls[0]);
        }

        /// <summary>Puts the text box below the current step's control (centred when there is none).</summary>
        private void PlaceBox(Control box)
        {
            Control target = _step < _steps.Count ? _steps[_step].Target : null;
            Point location;
            if (target != null && target.IsHandleCreated && _owner != null)
            {
                Rectangle r = _owner.RectangleToClient(target.RectangleToScreen(target.ClientRectangle));
                location = new Point(r.Left, r.Bottom + 4);
            }
            else
            {
                location = new Point((Width - box.Width) / 2, (Height - box.Height) / 2);
            }
            location.X = Math.Max(0, Math.Min(location.X, Width - box.Width));
            location.Y = Math.Max(0, Math.Min(location.Y, Height - box.Height));
            box.Location = location;
        }

        private bool _started;
        private bool _finished;

        private void Finish()
        {
            if (_finished)
                return;
            _finished = true;
            GuideFinished?.Invoke(this, EventArgs.Empty);
            if (Parent != null)
                Parent.Controls.Remove(this);
            Dispose();
        }
    }
}
