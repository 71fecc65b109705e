/*
 * Declares the family of Integration events, grouped by payload type. Focus, keyboard focus, text,
 * check box and combo box change events carry FieldEventArgs. The two mouse capture events carry
 * MouseFieldEventArgs, which adds button states to the same field data. Button presses carry
 * ButtonPressedEventArgs and control value setting carries SetFieldValueEventArgs. The remaining
 * events, which press, focus, enable, disable, open, select, change profile, open wizard or
 * modules, reload or log, carry only a string. Those string events hand subscribers no control
 * reference or value, only the text the publisher chooses. Each event is a separate type, so
 * subscribing to one never delivers another's publishes.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
	public class IntegrationFieldLostFocus : CompositePresentationEvent<FieldEventArgs>
	{
		public IntegrationFieldLostFocus()
		{
		}
	}

    public class IntegrationFieldGotFocus : CompositePresentationEvent<FieldEventArgs>
    {
        public IntegrationFieldGotFocus()
        {
        }
    }

    public class IntegrationFieldKeyboardLostFocus : CompositePresentationEvent<FieldEventArgs>
    {
        public IntegrationFieldKeyboardLostFocus()
        {
        }
    }

    public class IntegrationFieldKeyboardPreviewLostFocus : CompositePresentationEvent<FieldEventArgs>
    {
        public IntegrationFieldKeyboardPreviewLostFocus()
        {
        }
    }

    public class IntegrationFieldKeyboardGotFocus : CompositePresentationEvent<FieldEventArgs>
    {
        public IntegrationFieldKeyboardGotFocus()
        {
        }
    }

    /// <summary>
    /// Payload is MouseFieldEventArgs, so subscribers get the FieldEventArgs members plus the five
    /// mouse button states.
    /// </summary>
    public class IntegrationFieldMouseGotCapture : CompositePresentationEvent<MouseFieldEventArgs>
    {
        public IntegrationFieldMouseGotCapture()
        {
        }
    }

    public class IntegrationFieldMouseLostCapture : CompositePresentationEvent<MouseFieldEventArgs>
    {
        public IntegrationFieldMouseLostCapture()
        {
        }
    }

    /// <summary>
    /// Carries ButtonPressedEventArgs, whose CommandPopulated lets a subscriber check for a command
    /// before touching it.
    /// </summary>
    public class IntegrationButtonPressed : CompositePresentationEvent<ButtonPressedEventArgs>
    {
        public IntegrationButtonPressed()
        {
        }
    }

    /// <summary>
    /// From here, the events that name a target take only a string, so any control or value has to
    /// be resolved by the subscriber from that text.
    /// </summary>
    public class IntegrationPressButton : CompositePresentationEvent<string>
    {
        public IntegrationPressButton()
        {
        }
    }


    public class IntegrationSetFocus : CompositePresentationEvent<string>
    {
        public IntegrationSetFocus()
        {
        }
    }

    public class IntegrationDisableField : CompositePresentationEvent<string>
    {
        public IntegrationDisableField()
        {
        }
    }

    public class IntegrationEnableField : CompositePresentationEvent<string>
    {
        public IntegrationEnableField()
        {
        }
    }

    public class IntegrationOpenComboBox : CompositePresentationEvent<string>
    {
        public IntegrationOpenComboBox()
        {
        }
    }

    /// <summary>
    /// The change notifications reuse FieldEventArgs, so FieldValuePopulated, not FieldValue, is
    /// the flag to check.
    /// </summary>
    public class IntegrationTextBoxTextChanged : CompositePresentationEvent<FieldEventArgs>
    {
        public IntegrationTextBoxTextChanged()
        {
        }
    }

    public class IntegrationCheckBoxChanged : CompositePresentationEvent<FieldEventArgs>
    {
        public IntegrationCheckBoxChanged()
        {
        }
    }

    public class IntegrationComboBoxSelected : CompositePresentationEvent<FieldEventArgs>
    {
        public IntegrationComboBoxSelected()
        {
        }
    }

    /// <summary>
    /// The only event here that carries SetFieldValueEventArgs.
    /// </summary>
    public class IntegrationSetControlValue : CompositePresentationEvent<SetFieldValueEventArgs>
    {
        public IntegrationSetControlValue()
        {
        }
    }

    public class IntegrationSelectTabItem : CompositePresentationEvent<string>
    {
        public IntegrationSelectTabItem()
        {
        }
    }

    public class IntegrationChangeProfileByName : CompositePresentationEvent<string>
    {
        public IntegrationChangeProfileByName()
        {
        }
    }

    /// <summary>
    /// The ID travels as a string payload, not as a number.
    /// </summary>
    public class IntegrationChangeProfileByID : CompositePresentationEvent<string>
    {
        public IntegrationChangeProfileByID()
        {
        }
    }

    public class IntegrationOpenWizard : CompositePresentationEvent<string>
    {
        public IntegrationOpenWizard()
        {
        }
    }

    public class IntegrationOpenDevelopmentModules : CompositePresentationEvent<string>
    {
        public IntegrationOpenDevelopmentModules()
        {
        }
    }

    public class IntegrationReloadList : CompositePresentationEvent<string>
    {
        public IntegrationReloadList()
        {
        }
    }

    /// <summary>
    /// The five logging events from here on all carry a string and share no type, so each needs its
    /// own subscription.
    /// </summary>
    public class IntegrationLoggingPublishAction : CompositePresentationEvent<string> {
        public IntegrationLoggingPublishAction() {}

        }

        public class IntegrationLoggingPublishDataSource : CompositePresentationEvent<string> {
            public IntegrationLoggingPublishDataSource() {}

        } public class IntegrationLoggingPublishTranslation : CompositePresentationEvent<string> {
            public IntegrationLoggingPublishTranslation() {}

        }
        public class IntegrationLoggingPublishImport : CompositePresentationEvent<string> {
            public IntegrationLoggingPublishImport() {}
        }
        public class IntegrationLoggingPublishExport : CompositePresentationEvent<string> {
            public IntegrationLoggingPublishExport() {}

        }
}
