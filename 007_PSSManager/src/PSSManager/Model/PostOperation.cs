/*
 * Runs the wrapped operation, then raises completion; it does not set its own state, which stays
 * None.
 */
using PSSManager.View;

namespace PSSManager.Model
{
	public class PostOperation : AbstractOperation
	{
		#region private fields

		private DocumentStore _documentStore;
		private AbstractOperation _nextOperation;
		private IDocumentStoreView _view;

		#endregion


		#region constructors

		public PostOperation(DocumentStore docStore, AbstractOperation nextOperation, IDocumentStoreView view)
		{
			_documentStore = docStore;
			_nextOperation = nextOperation;
			_view = view;
		}

		#endregion

		/// <summary>
		/// The wrapped operation's result is ignored; this always returns true.
		/// </summary>
		public override bool execute()
		{
			if(null != _nextOperation)
				_nextOperation.execute();

			OnOperationCompletion(this);
			return true;
		}
	}
}
