using System;
using System.Windows.Forms;
using GalviDex.Shared;

namespace GalviDex.Base.UI.Results
{
   /// <summary>
   /// Maps a translatable message ID from <see cref="Msg"/> to its translated string representation.
   /// Message building:<br/>
   /// A message that comes from a translatable string from lng_en.xml, which contains fields is called a 'replaceable message'.
   /// 'Not replaceable messages' are from lng_en.xml and have no fields.<br/>
   /// 'Replaceable messages' come in two flavors:<br/>
   /// a) use replacable fields, e.g. "This is {{value-1}} and that is {{value-2}}".<br/>
   /// In this case, the fields and their values are given in the Message constructor, and messages or strings can be
   /// combined with MessageBuilder, e.g.:
   /// <code>
   /// var message = new MessageBuilder();
   /// message.Append(new Message(Msg.Test, MessageType.Information, new[] {"{{value-1}}", "{{value-2}}"},
   ///                            new object[] {testValue1, testValue2}))
   ///        .Append(", or anyway then, whoever you are!")
   ///        .Append(new Message(Msg.SelectProductGroup));   // message without replacements
   /// </code>
   ///<br/>b) use .NET String.Format() style replacements, e.g. "This is {0} and that is {1}" etc.
   /// *If* only values and no fields are given in a Message constructor, then .NET String.Format() is used for
   /// replacements as opposed to the replacement by field names explained above.
   /// </summary> 
   public class Message
   {
      /// <summary>
      /// Set only by the MessageCode setter when the enum type name changes. It stays null if the
      /// code is never set to a non-null value.
      /// </summary>
      private WTLanguage _wtLang;

      public MessageType MessageType { get; set; } = MessageType.Default;

      /// <summary>
      /// Create a new message passing its message code.
      /// </summary>
      /// <param name="message">The message code to translate</param>
      public Message(Enum message)
      {
         MessageCode = message;
      }

      /// <summary>
      /// Deprecated constructor using .NET Format
      /// </summary>
      /// <param name="message">The message code to translate</param>
      /// <param name="type">The message type - default: Information<br/>Use default for simple info messages.</param>
      /// <param name="fieldValues">administrative default replacements of {0}, {1} etc. placeholders in the message string. 
      /// Not recommended for new messages (use defined field names instead).<br/></param>
      public Message(Enum message, MessageType type, params object[] fieldValues) : this(message)
      {
         MessageType = type;
         FieldValues = fieldValues;
      }

      /// <summary>
      /// Create a new message passing its message code, type, fields and replacement values.
      /// </summary>
      public Message(Enum message, MessageType type, string[] fields, object[] fieldValues) : this(message, type)
      {
         Fields = fields;
         FieldValues = fieldValues;
      }

      #region Props for building and retrieving the message

      /// <summary>
      /// Switching to an enum type with a different name loads that name's language instance; the
      /// same name keeps the current one.
      /// </summary>
      public Enum MessageCode  // message code (18003), e.g. from lng_en: '<Id>18003</Id>'
      {
         get { return _message; }
         set
         {
            var prevAppName = MessageAppName;  // on changed name, switch language context
            _message = value;
            var newAppName = MessageAppName;
            if (prevAppName != newAppName)
               _wtLang = WTLanguage.GetInstance(newAppName);
         }
      }

      /// <summary>
      /// The enum's underlying value must fit in an int, or Convert.ToInt32 throws.
      /// </summary>
      public int MessageNumber => Convert.ToInt32(MessageCode);  // message number (18003)

      public string MessageName => MessageCode.ToString();  // name of message e.g. RetCodeOK_UpdBatchStatus

      /// <summary>
      /// Application's name as defining namespace of the MessageCode enum.<br/>
      /// Don't use the key as language!
      /// </summary>
      public string MessageAppName => MessageCode?.GetType().Name;

      private string[] Fields { get; }

      private object[] FieldValues { get; }
      private Enum _message;

      #endregion

      /// <summary>
      /// Get defined translation, with fields or format placeholders replaced by the given values.
      /// </summary>
      public string GetTranslation()
      {
         string arrayCountString(Array arr) => arr != null ? $"has {arr.Length} elements" : "is null";

         // Codes from enums nested in BoxMsg are looked up as box messages; all others as plain
         // messages.
         var inBoxMsgAssembly = MessageCode.GetType().DeclaringType == typeof(BoxMsg);
         // Msg.Box structs
         var message = inBoxMsgAssembly ? _wtLang.GetBoxMsgSafe(MessageNumber, MessageName) :
                                          _wtLang.GetMsgSafe(MessageNumber, MessageName);

         // do replacements (if any)
         var fieldCount = Fields?.Length??0;
         // Named fields win. Values are used with string.Format only when no fields are given,
         // e.g. "{0} of {1}" with 3, 7 gives "3 of 7".
         var valuesCount = FieldValues?.Length??0;
         // Field and value counts must match or this throws. Each field is replaced at every
         // occurrence, e.g. "This is {{value-1}}" with 5 gives "This is 5". A null value throws at
         // ToString.
         if (fieldCount > 0)
         {
            if (fieldCount != valuesCount)
               throw new InvalidOperationException(
                  $"{this}: fields/values mismatch: fields {arrayCountString(Fields)} whereas values {arrayCountString(FieldValues)}");
            // assuming same number of fields and values
            for (var i = 0; i < fieldCount; i++)
            {
               // just assume you use ToString() afterwards
               message = message.Replace(Fields[i], FieldValues[i].ToString());
            }
         }
         else if(valuesCount > 0)  // old style .NET format {}
            message = string.Format(message, FieldValues);

         return message;
      }

      /// <summary>
      /// if the mesage type has no explicit Show..MessageBox calls, we set a default, to minimize code maintenance
      /// </summary>
      /// <returns></returns>
      public DialogResult ShowDefaultMessageBox()
      {
         // Default and any unlisted type fall back to the info box.
         switch (MessageType)
         {
            case MessageType.Question:
               return ShowQuestionBox();
            case MessageType.InfoConfirmation:
               return ShowInfoConfirmationBox();
            case MessageType.Confirmation:
               return ShowConfirmationBox();
            case MessageType.Error:
               return ShowErrorMessageBox();
            case MessageType.Information:
               return ShowInfoMessageBox();
            case MessageType.Warning:
               return ShowWarningMessageBox();
            // in case of default or unknown - treat as information MessageBox
            case MessageType.Default:
            default:
               return ShowInfoMessageBox();
         }
      }


      #region Convenience methods to display this message to the user as MessageBox

      public DialogResult ShowQuestionBox()
      {
         // label "WT: Please select Product Group" etc, see lng_xx.xml
         return MessageBuilder.From(GetTranslation()).ShowQuestionBox();
      }

      public DialogResult ShowInfoConfirmationBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         return MessageBuilder.From(GetTranslation()).ShowInfoConfirmationBox();
      }

      public DialogResult ShowConfirmationBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         return MessageBuilder.From(GetTranslation()).ShowConfirmationBox();
      }

      public DialogResult ShowErrorMessageBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         return MessageBuilder.From(GetTranslation()).ShowErrorMessageBox();
      }

      public DialogResult ShowInfoMessageBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         return MessageBuilder.From(GetTranslation()).ShowInfoMessageBox();
      }

      public DialogResult ShowWarningMessageBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         return MessageBuilder.From(GetTranslation()).ShowWarningMessageBox();
      }
      #endregion Convenience methods to display this message to the user as MessageBox

      public override string ToString()
      {
         // Does not call GetTranslation, so GetTranslation can use it in its mismatch exception
         // without recursing.
         return $"{GetType().Name}/{MessageType}({MessageAppName}, {MessageCode}, {MessageNumber})";
      }
   }
}
