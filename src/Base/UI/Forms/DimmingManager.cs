/*
 * Greys out a set of controls and later restores them. Dimming first records each control's
 * original colours once in savedControlStates, then sets a light grey fore colour and removes the
 * control from the tab order. Undimming reapplies the recorded fore colour and turns TabStop back
 * on. Records persist until UndimControls is called without a list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Forms {
    public class DimmingManager {

        private readonly Dictionary<Control, ControlState> savedControlStates = new();

        public static DimmingManager GetDimmingManager() {
            return new DimmingManager();
        }

        /// <summary>
        /// By default every control dimmed earlier is restored first, so only the given controls
        /// end up dimmed.
        /// </summary>
        public void DimControls(IEnumerable<Control> controls, bool undimControls = true) {
            if (undimControls)
                UndimControls();

            foreach (var ctrl in controls)
                ChangeDimming(ctrl, true);
        }

        public void UndimControls(IEnumerable<Control> controls = null) {
            // Without a list, all recorded controls are restored and the records dropped. With a
            // list, the records are kept, so a later dim still remembers the original colours.
            foreach (var ctrl in controls ?? savedControlStates.Keys)
                ChangeDimming(ctrl, false);

            if (controls == null)
                savedControlStates.Clear();
        }

        private void ChangeDimming(Control ctrl, bool dim) {
            Control changeCtrl = ctrl;
            if (dim)
                SaveControlState(ctrl).Dimmed.ApplyTo(ref changeCtrl);
            else
                RestoreControlState(ctrl);
            // Undimming sets TabStop to true whatever it was before dimming, because only colours
            // are recorded.
            ctrl.TabStop = !dim;
        }

        private ControlState SaveControlState(Control ctrl) {
            // Only the first dim stores a state: a control with a black fore colour that is dimmed
            // twice keeps black as its saved colour, not #CCCCCC.
            if (!savedControlStates.ContainsKey(ctrl))
                savedControlStates[ctrl] = new ControlState(ctrl);
            return savedControlStates[ctrl];
        }

        private void RestoreControlState(Control ctrl) {
            if (savedControlStates.TryGetValue(ctrl, out var state))
                state.ApplyTo(ref ctrl);
        }

        private class ControlState {
            private readonly Color ForeColor;
            private readonly Color BackColor;

            internal ControlState Dimmed {
                get {
                    return GetLighten;
                }
            }

            private ControlState(Color foreColor, Color backColor) {
                this.ForeColor = foreColor;
                this.BackColor = backColor;
            }
            internal ControlState(Control ctrl) : this(ctrl.ForeColor, ctrl.BackColor) {

            }

            /// <summary>
            /// Only the fore colour is written back to the control.
            /// </summary>
            internal void ApplyTo(ref Control ctrl) {
                ctrl.ForeColor = ForeColor;
            }
            private ControlState GetLighten {
                get {
                    return new ControlState(Color.FromArgb(0xCC, 0xCC, 0xCC), BackColor);
                }
            }
        }

        public override string ToString() {
            return GetType().Name + ": " + string.Join(",",
                savedControlStates.Keys.Select(cs => cs.Name));
        }
    }
}
