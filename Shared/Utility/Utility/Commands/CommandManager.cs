using System;
using System.Collections.Generic;

namespace TALLENEX.Shared.Utility.Commands
{
	/// <summary>
	/// An undoable change.
	/// </summary>
	public interface ICommand
	{
		/// <summary>
		/// Shown in the undo and redo tooltips.
		/// </summary>
		string Caption { get; }

		/// <summary>
		/// Applies the change (again).
		/// </summary>
		void Execute();

		/// <summary>
		/// Reverts the change.
		/// </summary>
		void Rollback();
	}

	/// <summary>
	/// Commands applied together and undone together: executed in order, rolled back in reverse.
	/// </summary>
	public class CompoundCommand : ICommand
	{
		private readonly List<ICommand> mCommandList = new List<ICommand>();

		public CompoundCommand(string caption)
		{
			Caption = caption;
		}

		public string Caption { get; private set; }

		public List<ICommand> CommandList
		{
			get { return mCommandList; }
		}

		public void Execute()
		{
			foreach (ICommand command in mCommandList)
			{
				command.Execute();
			}
		}

		public void Rollback()
		{
			for (int i = mCommandList.Count - 1; i >= 0; i--)
			{
				mCommandList[i].Rollback();
			}
		}
	}

	/// <summary>
	/// Undo and redo lists. Undo rolls back the newest stored command and moves it to the redo
	/// list; Redo executes the newest undone command and moves it back. Storing a new command
	/// clears the redo list. CommandEvent is raised after every change of the lists.
	/// </summary>
	public class CommandManager
	{
		private readonly List<ICommand> mUndoList = new List<ICommand>();
		private readonly List<ICommand> mRedoList = new List<ICommand>();

		public event EventHandler CommandEvent;

		public bool CanUndo
		{
			get { return mUndoList.Count > 0; }
		}

		public bool CanRedo
		{
			get { return mRedoList.Count > 0; }
		}

		/// <summary>
		/// Caption of the command Undo would revert; empty when there is none.
		/// </summary>
		public string UndoCaption
		{
			get { return CanUndo ? mUndoList[mUndoList.Count - 1].Caption : string.Empty; }
		}

		public string RedoCaption
		{
			get { return CanRedo ? mRedoList[mRedoList.Count - 1].Caption : string.Empty; }
		}

		/// <summary>
		/// Stored commands, oldest first: the last one is the next to undo.
		/// </summary>
		public IEnumerable<ICommand> UndoCommandList
		{
			get { return mUndoList.AsReadOnly(); }
		}

		/// <summary>
		/// Records a command whose change has already been made.
		/// </summary>
		public void Store(ICommand command)
		{
			mUndoList.Add(command);
			mRedoList.Clear();
			OnCommandEvent();
		}

		public void StoreAndExecute(ICommand command)
		{
			command.Execute();
			Store(command);
		}

		public void Undo()
		{
			if (!CanUndo)
			{
				return;
			}
			ICommand command = mUndoList[mUndoList.Count - 1];
			mUndoList.RemoveAt(mUndoList.Count - 1);
			command.Rollback();
			mRedoList.Add(command);
			OnCommandEvent();
		}

		public void Redo()
		{
			if (!CanRedo)
			{
				return;
			}
			ICommand command = mRedoList[mRedoList.Count - 1];
			mRedoList.RemoveAt(mRedoList.Count - 1);
			command.Execute();
			mUndoList.Add(command);
			OnCommandEvent();
		}

		public void Clear()
		{
			mUndoList.Clear();
			mRedoList.Clear();
			OnCommandEvent();
		}

		private void OnCommandEvent()
		{
			EventHandler handler = CommandEvent;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
