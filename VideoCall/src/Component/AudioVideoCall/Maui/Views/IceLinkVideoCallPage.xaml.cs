/*
 * A page with no content of its own that tells subscribers the system back button was pressed.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Component.AudioVideoCall.Maui.Views
{
	[ExcludeFromCodeCoverage]
	public class IceLinkVideoCallPage : ContentPage
	{
        public event EventHandler BackButtonPressed;
        
        protected override bool OnBackButtonPressed()
        {
            BackButtonPressed?.Invoke(this, EventArgs.Empty);
            // Keeps the default result, so subscribers cannot cancel the back navigation.
            return base.OnBackButtonPressed();
        }


        public IceLinkVideoCallPage ()
		{
		}
	}
}
