/*
 * Progress contracts: a disposable indicator with init, show/hide, stepping, text and a Cancelled
 * event, and an extended form that steps or announces with a description and an optional
 * MessageBoxIcon mood.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Operation names match the Init, Show, Hide and PerformStep calls of IProgressIndicator.
    /// </summary>
    public enum ProgressIndicator_Operation : short
    {
        Init,
        Show,
        Hide,
        PerformStep,
    }

    public interface IProgressIndicator : IDisposable
    {
        void Show();

        void Hide();

        void Init(int minValue, int maxValue, int step, int initValue);

        void Init(int maxValue);

        void PerformStep(int stepSize = 1);

        void SetText(string text);

        int Step { get; set; }

        event EventHandler Cancelled;
    }

    public interface IExtendedProgressIndicator : IProgressIndicator
    {
        //Vereinfachtes Step-Announcement an den ProgressIndicator
        void PerformStep(string stepDescription);

        void PerformStep(MessageBoxIcon stepMood, string stepDescription);

        //Vereinfachtes PerformStep
        void AnnounceStep(string stepDescription);

        void AnnounceStep(MessageBoxIcon stepMood, string stepDescription);

        //Announce mit Formatierung
        void AnnounceStep(string stepDescription, params object[] args);

        void AnnounceStep(MessageBoxIcon stepMood, string stepDescription, params object[] args);
    }
}
