using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Results
{
   /// <summary>
   /// How to handle replaceable fields in translated strings:<br/>
   /// 1) in title e.g. msg.WT.Total2Msg = Total {{flag}} into which the total amount will be inserted<br/>
   /// 2) in Message class, pass the fields and their values to the constructor, e.g. new Message(code, type, new[] {"{{flag}}"}, new object[] {flag})<br/>
   /// 3) Message.GetTranslation() or MessageBuilder.ToString() automatically replaces all target keys in all fields of message with data values<br/>
   /// </summary>
   public class MessageBuilder
   {
      /// <summary>
      /// Segments are kept as given; Message segments are translated only when ToString runs, not
      /// when appended.
      /// </summary>
      private readonly List<object> _segments = new List<object>();

      /// <summary>
      /// Instantiates a new MessageBuilder.
      /// </summary>
      public MessageBuilder() {}

      /// <summary>
      /// Creates a new MessageBuilder and appends all of the given segments.
      /// </summary>
      /// <param name="segments">One or more segments to append to the new MessageBuilder.</param>
      public static MessageBuilder From(params object[] segments)
      {
         var builder = new MessageBuilder();
         // Each segment goes through the private object check, like Append.
         foreach (var o in segments)
            builder.Append(o);
         return builder;
      }

      /// <summary>
      /// Appends a message segment to the current MessageBuilder.
      /// </summary>
      /// <returns>Returns the current MessageBuilder.</returns>
      /// <param name="segment">The message to append to the current MessageBuilder.</param>
      public MessageBuilder Append(string segment)
      {
         return Append((object)segment);
      }

      public MessageBuilder Append(Message segment)
      {
         return Append((object) segment);
      }

      public MessageBuilder Append(Enum segment)
      {
         return Append(new Message(segment));
      }

      private MessageBuilder Append(object segment)
      {
         // Only types whose namespace is exactly "System" (string, int etc.) or Message are
         // accepted; anything else throws ArgumentException. A null segment fails at GetType.
         if (segment.GetType().Namespace != "System" && !(segment is Message))
         {
            throw new ArgumentException((@"Passed segment " + segment) +
                                        @" is not a valid type.", "segments");
         }

         _segments.Add(segment);

         return this;
      }

      #region Prepends e.g. ProductGroup to associated message for handling
      /// <summary>
      /// Prepends a message segment to the current MessageBuilder to use as first 'argument' of the
      /// string.
      /// </summary>
      /// <returns>Returns the current MessageBuilder.</returns>
      /// <param name="segment">The message to prepend to the current MessageBuilder.</param>
      public MessageBuilder Prepend(string segment)
      {
         return Prepend((object)segment);
      }

      public MessageBuilder Prepend(Message segment)
      {
         return Prepend((object)segment);
      }

      public MessageBuilder Prepend(Enum segment)
      {
         return Prepend(new Message(segment));
      }

      private MessageBuilder Prepend(object segment)
      {
         if (segment.GetType().Namespace != "System" && !(segment is Message))
         {
            throw new ArgumentException((@"Passed segment " + segment) +
                                        @" is not a valid type.", "segments");
         }

         // Each Prepend goes to the front, so Prepend("a") then Prepend("b") yields "b" before
         // "a".
         _segments.Insert(0, segment);

         return this;
      }
      #endregion Prepends e.g. ProductGroup to associated message for handling

      /// <summary>
      /// Gets the string of all of segments in the current MessageBuilder.
      /// </summary>
      /// <returns>Returns the string of the MessageBuilder.</returns>
      public override string ToString()
      {
         // Segment count is only an initial capacity hint; the builder grows as needed.
         var build = new StringBuilder(_segments.Count);

         foreach (object o in _segments)
         {
            var msg = o as Message;
            // Non-Message segments are appended with their own string form.
            if (msg != null)
               build.Append(msg.GetTranslation());
            else
               build.Append(o);
         }

         return build.ToString();
      }

      #region use MessageBuilder and developer-defined fields instead of .NET format strings
      // catenate several messages into one MessageBox => less translating effort/errors
      // messages with fields e.g. "Message {{field}} hallo" => replaces all fields declared in usage with their values => autofiller

      // MessageBox utils
      public DialogResult ShowQuestionBox()
      {
         // label "WT: Please select Product Group" etc, see lng_xx.xml
         string Message = this.ToString();  // segments, replace keys with values
         return WTForms.ShowYesNoMessageBox(Message);
      }

      public DialogResult ShowInfoConfirmationBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         string Message = this.ToString();  // segments, replace keys with values
         return WTForms.ShowInfoOKCancelMessageBox(Message);
      }

      public DialogResult ShowConfirmationBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         string Message = this.ToString();  // segments, replace keys with values
         return WTForms.ShowResultMessageBox(Message);
      }

      public DialogResult ShowErrorMessageBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         string Message = this.ToString();  // segments, replace keys with values
         return WTForms.ShowErrorMessageBox(Message, null);
      }

      public DialogResult ShowInfoMessageBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         string Message = this.ToString();  // segments, replace keys with values
         return WTForms.ShowInfoMessageBox(Message);
      }

      public DialogResult ShowWarningMessageBox()
      {
         // label: "WT: Please select Product Group" etc, see lng_xx.xml
         string Message = this.ToString();  // segments, replace keys with values
         return WTForms.ShowWarningMessageBox(Message);
      }
      #endregion
   }
}
