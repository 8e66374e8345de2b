/*
 * Holds one review note on a 3D view and the pieces it is made of. MarkUp keeps the camera,
 * snapshot, red lines, replies and attachments. Changing Notes or Status stamps ModifiedDateTime
 * and raises OnMarkUpChanged, while the other properties change without notice. Each RedLine
 * stores its points in a Markup_FreeHandShape, whose GetLineList yields the segments to draw.
 * SendEmail builds a MIME message from the notes, replies and snapshot with CreateEmailMessage,
 * saves it as an .eml file and opens it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls.MarkUps
{
    public enum Shapes
    {
        None,
        Triangle,
        Circle,
        Line,
        Rectangle,
        Freehand,
        Cloud,
        AnnotationText,
        Arrow
    }

    public enum MarkUpStatus
    {
        Open,
        InProgress,
        Closed,
        ReOpened
    }

    /// <summary>A red-line review note on a view: the camera, a snapshot, the drawn shapes, comments and attachments.</summary>
    public partial class MarkUp
    {
        public delegate void MarkUpChangedEventHandler(object sender, EventArgs e);

        private readonly List<RedLine> mRedLines = new List<RedLine>();
        private readonly List<MarkUpCommentInfo> mReplies = new List<MarkUpCommentInfo>();
        /// <summary>
        /// This field is not readonly because the second constructor swaps in the caller's list,
        /// which the mark-up then shares as the same reference.
        /// </summary>
        private List<string> mParentModelIdentifiers = new List<string>();
        private StoredCamera mCamera;
        private string mNotes;
        /// <summary>
        /// The status is stored as an enum name, so a new mark-up starts as Open.
        /// </summary>
        private string mStatus = MarkUpStatus.Open.ToString();

        public MarkUp()
        {
            // Creation and modification times start equal; only Changed moves ModifiedDateTime on.
            MarkUpDateTime = DateTime.Now;
            ModifiedDateTime = MarkUpDateTime;
            CreatedBy = Environment.UserName;
            Visible = true;
        }

        public MarkUp(List<string> parentModelIdentifiers, Rectangle viewRectangle)
            : this()
        {
            // A null list is replaced by an empty one, so ParentModelIdentifiers is not null after
            // this constructor.
            mParentModelIdentifiers = parentModelIdentifiers ?? new List<string>();
            ViewRectangle = viewRectangle;
        }

        /// <summary>
        /// The attribute applies to the event's backing field, so subscribed handlers are left out
        /// when the object is serialised.
        /// </summary>
        [field: NonSerialized]
        public event MarkUpChangedEventHandler OnMarkUpChanged;

        public string Overview { get; set; }

        public string Notes
        {
            get { return mNotes; }
            // The change fires even when the new value equals the old one.
            set { mNotes = value; Changed(); }
        }

        public string CreatedBy { get; set; }

        /// <summary>A <see cref="MarkUpStatus"/> name.</summary>
        public string Status
        {
            get { return mStatus; }
            set { mStatus = value; Changed(); }
        }

        public DateTime MarkUpDateTime { get; set; }

        public DateTime ModifiedDateTime { get; set; }

        public CameraSetup? Viewpoint
        {
            // The camera is kept in its stored form; each get converts it back through
            // StoredCamera.Get.
            get { return StoredCamera.Get(mCamera); }
            set { mCamera = StoredCamera.From(value); }
        }

        public Image ViewPointImage { get; set; }

        public bool Visible { get; set; }

        /// <summary>Shapes drawn with the mark-up tool go to the mark-up being edited.</summary>
        public bool Editing { get; set; }

        /// <summary>The view size the red lines were drawn in.</summary>
        public Rectangle ViewRectangle { get; set; }

        public List<string> ParentModelIdentifiers
        {
            get { return mParentModelIdentifiers; }
        }

        public List<RedLine> RedLines
        {
            get { return mRedLines; }
        }

        public RedLine ActiveRedLine
        {
            // The shape being drawn is the most recently added one; the result is null when there
            // are none.
            get { return mRedLines.LastOrDefault(); }
        }

        public List<MarkUpCommentInfo> MarUpReplies
        {
            get { return mReplies; }
        }

        public MarkupFileList Attachment { get; set; }

        public Vector3 StartPosition { get; set; }

        public Vector3 EndPosition { get; set; }

        public Vector3 MarkUpPlane { get; set; }

        public Entity Entity { get; set; }

        /// <summary>
        /// Writes the mark-up as an e-mail message (.eml, with the snapshot attached) to the temporary
        /// folder and opens it with the program the system gives that file type.
        /// </summary>
        public void SendEmail()
        {
            // The file name includes the identifier, so sending the same mark-up again overwrites
            // its earlier file.
            string path = Path.Combine(Path.GetTempPath(), "MarkUp " + Identifier + ".eml");
            File.WriteAllText(path, CreateEmailMessage(), Encoding.ASCII);
            // Mono's shell execute finds xdg-open but never starts it, so the file goes to xdg-open itself.
            Process.Start("xdg-open", "\"" + path + "\"");
        }

        /// <summary>The MIME text of the e-mail: the overview as subject, notes and replies as body, the snapshot as image/png.</summary>
        public string CreateEmailMessage()
        {
            // The boundary contains '-', which base64 never produces, so it cannot occur inside
            // the encoded parts.
            const string boundary = "markup-boundary";
            var body = new StringBuilder();
            // A null Notes appends just a line break.
            body.AppendLine(Notes);
            foreach (MarkUpCommentInfo reply in mReplies)
            {
                // Each reply becomes one line: the time, the commentor, then the comment after a
                // colon.
                body.AppendLine(reply.CommentDateAndTime + " " + reply.Commentor + ": " + reply.Comment);
            }
            var message = new StringBuilder();
            // Mail programs that honour this header open the message as an unsent draft.
            message.Append("X-Unsent: 1\r\n");
            // A line break would end the header early, so line breaks become spaces.
            message.Append("Subject: " + (Overview ?? string.Empty).Replace("\r", " ").Replace("\n", " ") + "\r\n");
            message.Append("MIME-Version: 1.0\r\n");
            message.Append("Content-Type: multipart/mixed; boundary=\"" + boundary + "\"\r\n\r\n");
            message.Append("--" + boundary + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n");
            // Base64 with line breaks keeps every line short and every byte ASCII, so writing the
            // file as ASCII loses nothing from the body.
            message.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(body.ToString()), Base64FormattingOptions.InsertLineBreaks) + "\r\n");
            // Without a snapshot the message has only the text part.
            if (ViewPointImage != null)
            {
                using (var stream = new MemoryStream())
                {
                    ViewPointImage.Save(stream, ImageFormat.Png);
                    message.Append("--" + boundary + "\r\nContent-Type: image/png\r\nContent-Transfer-Encoding: base64\r\n");
                    message.Append("Content-Disposition: attachment; filename=\"snapshot.png\"\r\n\r\n");
                    message.Append(Convert.ToBase64String(stream.ToArray(), Base64FormattingOptions.InsertLineBreaks) + "\r\n");
                }
            }
            // The boundary followed by -- closes the multipart body.
            message.Append("--" + boundary + "--\r\n");
            return message.ToString();
        }

        private void Changed()
        {
            ModifiedDateTime = DateTime.Now;
            // With no subscribers, the null check skips the call.
            OnMarkUpChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>One shape drawn on a mark-up, in view pixels.</summary>
    [Serializable]
    public class RedLine
    {
        public RedLine(Shapes shapeType, Rectangle viewRectangle)
        {
            ShapeType = shapeType;
            ViewRectangle = viewRectangle;
            // Every red line starts with an empty point list and a pen width of 2, whatever its
            // ShapeType.
            Shape = new Markup_FreeHandShape(2);
        }

        public Shapes ShapeType { get; private set; }

        public Rectangle ViewRectangle { get; private set; }

        public Markup_FreeHandShape Shape { get; set; }
    }

    /// <summary>A shape as the polyline through its points.</summary>
    [Serializable]
    public class Markup_FreeHandShape
    {
        private readonly List<Point> mMousePoints = new List<Point>();

        public Markup_FreeHandShape(int penWidth)
        {
            PenWidth = penWidth;
        }

        public int PenWidth { get; private set; }

        public List<Point> MousePoints
        {
            get { return mMousePoints; }
        }

        /// <summary>
        /// Pairs each point with the next: points A, B, C give (A, B) and (B, C); fewer than two
        /// points give no segments.
        /// </summary>
        public IEnumerable<Tuple<Point, Point>> GetLineList()
        {
            for (int i = 1; i < mMousePoints.Count; i++)
            {
                yield return Tuple.Create(mMousePoints[i - 1], mMousePoints[i]);
            }
        }
    }

    [Serializable]
    public class MarkUpCommentInfo
    {
        public string Guid { get; set; }

        public string Comment { get; set; }

        public string Commentor { get; set; }

        public DateTime CommentDateAndTime { get; set; }

        /// <summary>A label showing the reply, for the replies panel.</summary>
        public System.Windows.Forms.Control CreateControl(int width, int height)
        {
            // With a height of 0 or less the label sizes itself and wraps at width, since a
            // MaximumSize height of 0 sets no limit; otherwise it keeps the given height. The time
            // uses the current culture's short general format.
            var label = new System.Windows.Forms.Label
            {
                AutoSize = height <= 0,
                MaximumSize = new Size(width, 0),
                Width = width,
                Text = CommentDateAndTime.ToString("g") + " " + Commentor + ":" + Environment.NewLine + Comment
            };
            if (height > 0)
            {
                label.Height = height;
            }
            return label;
        }
    }

    /// <summary>The files attached to a mark-up.</summary>
    [Serializable]
    public class MarkupFileList
    {
        private readonly List<FileAttribute> mAttachments = new List<FileAttribute>();

        public List<FileAttribute> Attachments
        {
            get { return mAttachments; }
        }

        public override string ToString()
        {
            // Lists the attachments' file names separated by commas; the result is empty when
            // there are none.
            return string.Join(", ", mAttachments.Select(file => file.FileName));
        }
    }

    public class MarkUpEventArgs : EventArgs
    {
        public MarkUpEventArgs(MarkUp markUp)
        {
            MarkUp = markUp;
        }

        public MarkUp MarkUp { get; private set; }
    }
}
