using System.Windows.Forms;

namespace GalviDex.Base.UI.Results
{
   /// <summary>
   /// Wraps a Result of something (e.g. success of insertion or no of affected rows).
   /// </summary>
   public class Result
   {
      private Result(bool success)
      {
         OK = success;
      }

      private Result(bool success, Message message)
         : this(success)
      {
         Message = message;
      }

      private Result(bool success, object data)
         : this(success)
      {
         Data = data;
      }


      /// <summary>
      /// Success and Failure create a new instance on every read, so setting Data or Message on one
      /// never affects another.
      /// </summary>
      public static Result Success => new Result(true);

      public static Result Failure => new Result(false);

      public static Result SucceededWithMessage(Message message)
      {
         return new Result(true, message);
      }

      public static Result SucceededWithData(object data)
      {
         return new Result(true, data);
      }

      public static Result FailedWithMessage(Message message)
      {
         return new Result(false, message);
      }

      /// <summary>
      /// Returns wether the result was a success or not.
      /// </summary>
      public bool OK { get; private set; }

      /// <summary>
      /// Indicates wether a message is present in the Result object.
      /// </summary>
      public bool ContainsMessage => Message != null;

      /// <summary>
      /// In case this result contains a message, a <see cref="MessageBox"/> is shown to the user.
      /// </summary>
      /// <returns>
      /// Showing a messagebox while no message is available - nullable DialogResult empty - 
      /// can therefore be used to check indirectly if the Result contains a message or not.
      /// </returns>
      public DialogResult? ShowMessageIfExists()
      {
         // The box follows the Message's own type, whatever OK is.
         if (ContainsMessage)
            return Message.ShowDefaultMessageBox();
         return null;
      }

      /// <summary>
      /// In case the result was not OK and this result contains a message, a <see cref="MessageBox"/> is shown to the user.
      /// </summary>
      /// <returns>
      /// Showing a messagebox while no message is available - nullable DialogResult empty - 
      /// can therefore be used to check indirectly if the Result contains a message or not.
      /// </returns>
      public DialogResult? ShowMessageIfFailed()
      {
         // A successful result returns null even when it holds a message, so null here does not
         // prove there is no message.
         if (!OK)
        {
           return ShowMessageIfExists();
        }
           return null;
      }

      /// <summary>
      /// Returns the data associated with this result - only in case said data is a primitive type!
      /// </summary>
      public object Data { get; set; }

      public Message Message { get; set; }

      public override string ToString()
      {
         return $"{GetType().Name}: OK={OK}{(ContainsMessage ? " Message=" + Message.MessageCode : "")}";
      }
   }
}
