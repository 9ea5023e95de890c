/*
 * Base for chainable operations: it holds a state that starts at None and an error text that
 * starts empty, plus a step event per processed item and a completion event per run. Subclasses
 * implement execute and raise the events through the protected helpers.
 */
namespace PSSManager.Model
{
	public abstract class AbstractOperation
	{
		#region public fields

		public delegate void OperationStepCompletion (object convertedItem);
		public delegate void OperationCompletion (AbstractOperation operation);

		#endregion

		#region private fields

		#endregion

		#region public nested

        public AbstractOperation()
        {
            CurrentOperationState = OperationStates.None;
            ErrorDescription = "";
        }

		#endregion

		#region public abstract methods

		public abstract bool execute();

		#endregion

		#region public properties

		public OperationStates CurrentOperationState { get; set; }
        public string ErrorDescription { get; set; }

		#endregion

		#region events

		public event OperationStepCompletion onOperationStepCompletion;
		public event OperationCompletion onOperationCompletion;

		#endregion

		#region protected methods

		/// <summary>
		/// Raising with no subscribers does nothing; handlers run synchronously on the caller's
		/// thread.
		/// </summary>
		protected void OnOperationStepCompletion(object convertedItem)
		{
			if (null != onOperationStepCompletion)
				onOperationStepCompletion(convertedItem);
		}

		protected void OnOperationCompletion(AbstractOperation operation)
		{
			if (null != onOperationCompletion)
				onOperationCompletion(operation);
		}

		#endregion

		#region private methods

		

		#endregion
	}
}
