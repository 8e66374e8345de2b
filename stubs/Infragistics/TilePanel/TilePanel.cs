// Stand-in for the control suite's tile panel (outside code not available here): lays tiles out in a grid, the large tile first and bigger, and raises the tile state events.

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Lays tiles out by its own rule in ArrangeTiles, which runs on insert, removal, resize,
    /// EndInit and each state change. Large tiles stack down a left column that is three quarters
    /// wide when normal tiles exist. Normal tiles fill the rest: in one column when a large tile is
    /// present, otherwise in a near-square grid capped by MaximumColumns. Every state change goes
    /// through ChangeState, which raises TileStateChanging, stops on cancel, and then raises
    /// TileStateChanged with the old state.
    /// </summary>
    public enum LargeTilePosition { First, Left }
    public enum TileHeaderPosition { Auto, Top, Bottom }
    public enum TileOrientation { Horizontal, Vertical }
    public enum TileState { Normal, Large }

    public class TileStateChangingEventArgs : CancelEventArgs
    {
    }

    public class TileStateChangedEventArgs : EventArgs
    {
        public TileStateChangedEventArgs(UltraTile tile, TileState oldState)
        {
            Tile = tile;
            OldState = oldState;
        }

        public UltraTile Tile { get; }
        public TileState OldState { get; }
    }

    public delegate void TileStateChangingEventHandler(object sender, TileStateChangingEventArgs e);
    public delegate void TileStateChangedEventHandler(object sender, TileStateChangedEventArgs e);

    public class TileSettings
    {
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        /// <summary>
        /// The state-change and close buttons are never drawn here, so a tile changes state only by
        /// a double-click on its caption, whereas the real tile header can show both buttons.
        /// </summary>
        public DefaultableBoolean ShowStateChangeButton { get; set; }
        public DefaultableBoolean ShowCloseButton { get; set; }
        public TileHeaderPosition HeaderPosition { get; set; }
    }

    /// <summary>The element of a tile's control, whose context is the tile.</summary>
    public class UltraTileControlUIElement : UIElement
    {
        public UltraTileControlUIElement(UltraTile tile)
            : base(null, tile)
        {
        }
    }

    /// <summary>A tile: a caption bar (double-click switches normal/large) above its control.</summary>
    public class UltraTile : Control
    {
        private readonly Label _header = new Label { Dock = DockStyle.Top, Height = 18 };
        private Control _control;
        private TileState _state;

        public UltraTile()
        {
            Controls.Add(_header);
            _header.DoubleClick += (s, e) => Owner?.ChangeState(this, State == TileState.Large ? TileState.Normal : TileState.Large);
        }

        public UltraTilePanel Owner => Parent as UltraTilePanel;
        public TileSettings Settings { get; } = new TileSettings();
        public string Caption { get => _header.Text; set => _header.Text = value; }

        public Control Control
        {
            get => _control;
            set
            {
                if (_control != null)
                {
                    Controls.Remove(_control);
                    _control.MouseEnter -= ControlMouseEnter;
                    _control.MouseLeave -= ControlMouseLeave;
                }
                _control = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    Controls.Add(value);
                    value.BringToFront();
                    value.MouseEnter += ControlMouseEnter;
                    value.MouseLeave += ControlMouseLeave;
                }
            }
        }

        public TileState State
        {
            get => _state;
            set
            {
                if (Owner != null)
                {
                    Owner.ChangeState(this, value);
                }
                else
                {
                    _state = value;
                }
            }
        }

        internal void SetState(TileState state)
        {
            _state = state;
        }

        private void ControlMouseEnter(object sender, EventArgs e)
        {
            Owner?.OnMouseEnterElement(new UIElementEventArgs(new UltraTileControlUIElement(this)));
        }

        private void ControlMouseLeave(object sender, EventArgs e)
        {
            Owner?.OnMouseLeaveElement(new UIElementEventArgs(new UltraTileControlUIElement(this)));
        }
    }

    public class TilesCollection : Collection<UltraTile>
    {
        private readonly UltraTilePanel _panel;

        internal TilesCollection(UltraTilePanel panel)
        {
            _panel = panel;
        }

        protected override void InsertItem(int index, UltraTile item)
        {
            base.InsertItem(index, item);
            _panel.Controls.Add(item);
            _panel.ArrangeTiles();
        }

        protected override void RemoveItem(int index)
        {
            _panel.Controls.Remove(this[index]);
            base.RemoveItem(index);
            _panel.ArrangeTiles();
        }

        protected override void ClearItems()
        {
            foreach (UltraTile tile in this)
            {
                _panel.Controls.Remove(tile);
            }
            base.ClearItems();
        }
    }

    public class UltraTilePanel : Control, ISupportInitialize
    {
        public UltraTilePanel()
        {
            Tiles = new TilesCollection(this);
        }

        public event TileStateChangingEventHandler TileStateChanging;
        public event TileStateChangedEventHandler TileStateChanged;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        public TilesCollection Tiles { get; }
        public List<UltraTile> LargeTiles => Tiles.Where(t => t.State == TileState.Large).ToList();
        public TileSettings TileSettings { get; } = new TileSettings();
        /// <summary>
        /// ArrangeTiles never reads LargeTileOrientation, LargeTilePosition or
        /// NormalModeDimensions, unlike the real panel, whose layout follows them.
        /// </summary>
        public TileOrientation LargeTileOrientation { get; set; }
        public LargeTilePosition LargeTilePosition { get; set; }
        public int MaximumColumns { get; set; }
        public int MaximumVisibleLargeTiles { get; set; }
        public Size NormalModeDimensions { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ArrangeTiles();
        }

        /// <summary>Changes a tile's state after TileStateChanging allows it; a new large tile makes the old one normal.</summary>
        internal void ChangeState(UltraTile tile, TileState state)
        {
            TileState old = tile.State;
            if (old == state)
            {
                return;
            }
            TileStateChangingEventArgs changing = new TileStateChangingEventArgs();
            TileStateChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                return;
            }
            if (state == TileState.Large && MaximumVisibleLargeTiles <= 1)
            {
                foreach (UltraTile other in LargeTiles)
                {
                    other.SetState(TileState.Normal);
                }
            }
            tile.SetState(state);
            ArrangeTiles();
            TileStateChanged?.Invoke(this, new TileStateChangedEventArgs(tile, old));
        }

        internal void OnMouseEnterElement(UIElementEventArgs e)
        {
            MouseEnterElement?.Invoke(this, e);
        }

        internal void OnMouseLeaveElement(UIElementEventArgs e)
        {
            MouseLeaveElement?.Invoke(this, e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ArrangeTiles();
        }

        /// <summary>Large tiles fill the left part; the normal tiles share the rest in a grid of at most MaximumColumns columns.</summary>
        internal void ArrangeTiles()
        {
            List<UltraTile> large = LargeTiles;
            List<UltraTile> normal = Tiles.Where(t => t.State != TileState.Large).ToList();
            Rectangle area = ClientRectangle;
            if (large.Count > 0)
            {
                int largeWidth = normal.Count == 0 ? area.Width : area.Width * 3 / 4;
                for (int i = 0; i < large.Count; i++)
                {
                    large[i].Bounds = new Rectangle(area.X, area.Y + area.Height * i / large.Count, largeWidth, area.Height / large.Count);
                }
                area = new Rectangle(area.X + largeWidth, area.Y, area.Width - largeWidth, area.Height);
            }
            if (normal.Count == 0)
            {
                return;
            }
            int columns = large.Count > 0 ? 1 : Math.Max(1, Math.Min(MaximumColumns > 0 ? MaximumColumns : normal.Count, (int)Math.Ceiling(Math.Sqrt(normal.Count))));
            int rows = (normal.Count + columns - 1) / columns;
            for (int i = 0; i < normal.Count; i++)
            {
                normal[i].Bounds = new Rectangle(area.X + area.Width * (i % columns) / columns, area.Y + area.Height * (i / columns) / rows, area.Width / columns, area.Height / rows);
            }
        }
    }
}
