/*
 * Checks undo, redo and compound rollback order in CommandManager, using a Step command that only
 * writes "do" and "undo" lines to a shared log.
 */
using System.Collections.Generic;
using TALLENEX.Shared.Utility.Commands;
using Xunit;

namespace TALLENEX.Shared.Tests
{
	public class CommandManagerTests
	{
		private class Step : ICommand
		{
			private readonly List<string> _log;

			public Step(string caption, List<string> log)
			{
				Caption = caption;
				_log = log;
			}

			public string Caption { get; private set; }

			public void Execute()
			{
				_log.Add("do " + Caption);
			}

			public void Rollback()
			{
				_log.Add("undo " + Caption);
			}
		}

		[Fact]
		public void UndoAndRedoGoNewestFirst()
		{
			List<string> log = new List<string>();
			CommandManager manager = new CommandManager();
			int events = 0;
			manager.CommandEvent += (s, e) => events++;
			manager.StoreAndExecute(new Step("a", log));
			// Store records b without executing it, so the log has no "do b", yet undo still rolls
			// b back.
			manager.Store(new Step("b", log));

			manager.Undo();
			manager.Undo();
			Assert.False(manager.CanUndo);
			Assert.Equal("a", manager.RedoCaption);
			manager.Redo();

			Assert.Equal(new[] { "do a", "undo b", "undo a", "do a" }, log);
			Assert.Equal("a", manager.UndoCaption);
			Assert.Equal("b", manager.RedoCaption);
			// Five events: one each for StoreAndExecute, Store, the two Undo calls and Redo.
			Assert.Equal(5, events);
		}

		[Fact]
		public void StoringAfterUndoDropsTheRedoList()
		{
			List<string> log = new List<string>();
			CommandManager manager = new CommandManager();
			manager.Store(new Step("a", log));
			manager.Undo();
			manager.Store(new Step("c", log));
			Assert.False(manager.CanRedo);
			Assert.Equal("c", manager.UndoCaption);
		}

		[Fact]
		public void CompoundCommandRollsBackInReverse()
		{
			List<string> log = new List<string>();
			CompoundCommand compound = new CompoundCommand("both");
			compound.CommandList.Add(new Step("a", log));
			CommandManager manager = new CommandManager();
			manager.Store(compound);
			// b is added after the compound was stored and is still rolled back, because the
			// manager holds this same compound instance; as the last one added, b is undone first.
			compound.CommandList.Add(new Step("b", log));
			manager.Undo();
			Assert.Equal(new[] { "undo b", "undo a" }, log);
		}
	}
}
