/*
 * Runs xUnit tests on the date picker with its drop-down month calendar, the HSL colour panel, the
 * PassKey on-screen keyboard and the file-transfer item container. Field and Call walk the type
 * hierarchy with reflection to reach private fields and protected handlers, and Click calls
 * OnClick and then pumps once. ShowHost places the control under test on a shown 400x400 form at
 * (50, 50). Two tests send real pointer events through the xdotool program, and one of them runs
 * its steps from a timer inside Application.Run so that outside clicks are handled.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCWin.Imaging;
using CCWin.SkinControl;
using Xunit;

namespace CCWin.Tests
{
    public class PickerAndKeyboardTests
    {
        /// <summary>
        /// Covers public and private instance members, so one flag set serves both fields and
        /// methods.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static object Field(object target, string name)
        {
            // Climbs through the base types because GetField does not return private fields
            // declared on a base class; MissingFieldException is thrown if no type declares the
            // name.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null)
                    return f.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        private static void Call(object target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // Matches on name, declaring type and parameter count, so the most derived
                // declaration is used; if several overloads share the count, the first one
                // GetMethods returns is taken.
                MethodInfo m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.DeclaringType == t && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    m.Invoke(target, args);
                    return;
                }
            }
            throw new MissingMethodException(name);
        }

        private static void Click(Control c)
        {
            // Invokes the protected OnClick directly and then pumps once so that posted messages
            // are handled.
            Call(c, "OnClick", EventArgs.Empty);
            Application.DoEvents();
        }

        private static MouseEventArgs Left(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        private static Form ShowHost(Control control)
        {
            Form form = new Form();
            // The host's position and size are fixed, so the screen coordinates computed in the
            // tests are predictable.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(50, 50);
            form.Size = new Size(400, 400);
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        // ---- SkinDateTimePicker and SkinMonthCalendar ----

        private static SkinMonthCalendar Open(SkinDateTimePicker picker, out ToolStripDropDown drop)
        {
            // A left press at (5, 5) opens the drop-down, and the drop-down and calendar are then
            // read from the picker's private fields.
            Call(picker, "OnMouseDown", Left(5, 5));
            Application.DoEvents();
            drop = (ToolStripDropDown)Field(picker, "SkinDownList");
            return (SkinMonthCalendar)Field(picker, "skinMonthCalendar");
        }

        private static Control Cell(SkinMonthCalendar calendar, DateTime day)
        {
            // Finds the day cell whose Tag equals the date; Single throws unless exactly one cell
            // matches.
            return calendar.Controls.Cast<Control>().Single(c => c.Tag is DateTime && (DateTime)c.Tag == day);
        }

        [Fact]
        public void PickerOpensCalendarMovesMonthsAndPicksADay()
        {
            var picker = new SkinDateTimePicker { Location = new Point(10, 10) };
            using (Form form = ShowHost(picker))
            {
                string raised = null;
                // The event passes the new text as its item.
                picker.SelectedValueChange += (s, item) => raised = item;
                ToolStripDropDown drop;
                SkinMonthCalendar calendar = Open(picker, out drop);

                Assert.True(drop.Visible);
                // It opens just below the control, whose scaled height is more than 22.
                Assert.Equal(picker.PointToScreen(new Point(0, picker.Height)), drop.Location);
                // The drop-down fits the calendar as scaled to its font once hosted.
                Assert.Equal(calendar.Size, drop.Size);
                Assert.Equal(Point.Empty, calendar.Location);
                Label heading = (Label)Field(calendar, "label2");
                int year = DateTime.Today.Year;
                // The heading reads year-month without zero padding, for example "2024-3".
                Assert.Equal(year + "-" + DateTime.Today.Month, heading.Text);

                // Forward month by month: December is followed by January of the next year.
                for (int month = DateTime.Today.Month; month <= 12; month++)
                    Click((Control)Field(calendar, "SkinButton2"));
                Assert.Equal((year + 1) + "-1", heading.Text);
                // SkinButton1 goes back one month, SkinButton3 back one year and SkinButton4
                // forward one year.
                Click((Control)Field(calendar, "SkinButton1"));
                Assert.Equal(year + "-12", heading.Text);
                Click((Control)Field(calendar, "SkinButton3"));
                Assert.Equal((year - 1) + "-12", heading.Text);
                Click((Control)Field(calendar, "SkinButton4"));
                Assert.Equal(year + "-12", heading.Text);

                // Clicking a cell writes the date without padding, closes the drop-down and raises
                // the event with the same text.
                Call(Cell(calendar, new DateTime(year, 12, 15)), "OnMouseClick", Left(3, 3));
                Application.DoEvents();
                Assert.Equal(year + "-12-15", picker.Text);
                Assert.False(drop.Visible);
                Assert.Equal(year + "-12-15", raised);
                // The drop-down is shown once: it disposes the calendar after closing.
                Application.DoEvents();
                Assert.True(calendar.IsDisposed);
            }
        }

        [Fact]
        public void CalendarCloseButtonClosesWithoutAChange()
        {
            var picker = new SkinDateTimePicker { Text = "2020-1-2" };
            using (Form form = ShowHost(picker))
            {
                int raised = 0;
                string item = null;
                picker.SelectedValueChange += (s, i) => { raised++; item = i; };
                ToolStripDropDown drop;
                SkinMonthCalendar calendar = Open(picker, out drop);
                Assert.True(drop.Visible);

                // The close button leaves the text alone but still raises the event once, carrying
                // the unchanged text.
                Click((Control)Field(calendar, "btnClose"));
                Assert.False(drop.Visible);
                Assert.Equal("2020-1-2", picker.Text);
                // The Closed handler tells listeners the unchanged text.
                Assert.Equal(1, raised);
                Assert.Equal("2020-1-2", item);
            }
        }

        [Fact]
        public void DropDownClosesOnAClickOutside()
        {
            // Mono closes a drop-down on an outside click through a message filter, which only
            // Application.Run applies, so this test runs a message loop.
            var picker = new SkinDateTimePicker { Location = new Point(10, 10) };
            var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 50), Size = new Size(400, 400) };
            form.Controls.Add(picker);
            ToolStripDropDown drop = null;
            bool openBefore = false, openAfter = true;
            int ticks = 0;
            // The timer ticks every 100 ms. Tick 2 opens the drop-down and starts the click, and
            // tick 12, about a second later, reads the result and closes the form, which ends
            // Application.Run.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                ticks++;
                if (ticks == 2)
                {
                    Open(picker, out drop);
                    openBefore = drop.Visible;
                    // (350, 330) on the form lies far from the picker at (10, 10).
                    Point outside = form.PointToScreen(new Point(350, 330));
                    System.Diagnostics.Process.Start("xdotool", "mousemove " + outside.X + " " + outside.Y + " mousedown 1 sleep 0.1 mouseup 1");
                }
                else if (ticks == 12)
                {
                    openAfter = drop.Visible;
                    timer.Stop();
                    form.Close();
                }
            };
            form.Shown += (s, e) => timer.Start();
            Application.Run(form);
            timer.Dispose();
            form.Dispose();
            // The assertions run after the loop ends, on flags the ticks captured.
            Assert.True(openBefore);
            Assert.False(openAfter);
        }

        [Fact]
        public void PickerStyleTextFontAndClose()
        {
            var picker = new SkinDateTimePicker();
            using (Form form = ShowHost(picker))
            {
                TextBox box = (TextBox)Field(picker, "txContent");
                // Text and the lower-case text property both write through to the inner text box.
                picker.Text = "2021-5-6";
                Assert.Equal("2021-5-6", picker.text);
                picker.text = "2021-5-7";
                Assert.Equal("2021-5-7", box.Text);

                // DropDownList hides the text box and limits its MaxLength to 8; DropDown shows it
                // again.
                picker.DropDownStyle = ComboBoxStyle.DropDownList;
                Assert.False(box.Visible);
                Assert.Equal(8, box.MaxLength);
                picker.DropDownStyle = ComboBoxStyle.DropDown;
                Assert.True(box.Visible);

                Font font = new Font(FontFamily.GenericSansSerif, 12f);
                picker.font = font;
                // The font assigned is the same instance that the text box uses.
                Assert.Same(font, box.Font);

                // Closing with nothing open only resets the border.
                picker.SkinDropDownClose();
                int raised = 0;
                picker.SelectedValueChange += (s, i) => raised++;
                ToolStripDropDown drop;
                Open(picker, out drop);
                // Closing an open drop-down hides it and raises the event once.
                picker.SkinDropDownClose();
                Application.DoEvents();
                Assert.False(drop.Visible);
                Assert.Equal(1, raised);
            }
        }

        [Fact]
        public void MonthGridPlacesDaysAndTellsNeighboursAndTodayApart()
        {
            // The parameterless calendar shows February 2010, which begins on a Monday.
            using (var calendar = new SkinMonthCalendar())
            {
                // Cells are named day0 to day41, six weeks of seven days. With February 1 2010 on
                // a Monday, day0 is January 31, day1 to day28 are February, day29 is March 1, and
                // day41 is March 1 plus 12 days, which is March 13.
                Control first = calendar.Controls["day1"];
                Assert.Equal("1", first.Text);
                Assert.Equal(new DateTime(2010, 2, 1), first.Tag);
                Assert.Equal(first.ForeColor, calendar.Controls["day28"].ForeColor);
                Control before = calendar.Controls["day0"];
                Assert.Equal("31", before.Text);
                Assert.Equal(new DateTime(2010, 1, 31), before.Tag);
                Control after = calendar.Controls["day29"];
                Assert.Equal(new DateTime(2010, 3, 1), after.Tag);
                // Cells of the neighbouring months share one fore colour, which differs from that
                // of the month shown.
                Assert.NotEqual(first.ForeColor, before.ForeColor);
                Assert.Equal(before.ForeColor, after.ForeColor);
                Assert.Equal(new DateTime(2010, 3, 13), calendar.Controls["day41"].Tag);
                // The month buttons move on from the month shown.
                Label heading = (Label)Field(calendar, "label2");
                // From February 2010, SkinButton1 goes to 2010-1 and SkinButton4 then goes to
                // 2011-1.
                Click((Control)Field(calendar, "SkinButton1"));
                Assert.Equal("2010-1", heading.Text);
                Click((Control)Field(calendar, "SkinButton4"));
                Assert.Equal("2011-1", heading.Text);
            }
            var picker = new SkinDateTimePicker();
            using (var calendar = new SkinMonthCalendar(picker))
            {
                Control today = Cell(calendar, DateTime.Today);
                // Uses yesterday, or tomorrow on the first of the month, so the compared cell is
                // in the same month and differs only in not being today.
                Control other = Cell(calendar, DateTime.Today.Day == 1 ? DateTime.Today.AddDays(1) : DateTime.Today.AddDays(-1));
                Assert.NotEqual(today.ForeColor, other.ForeColor);
                Assert.Equal(today.Text, DateTime.Today.Day.ToString());
                // Sunday is in the first column, as in the headings.
                int column = (today.Location.X - 1) / 25;
                Assert.Equal((int)DateTime.Today.DayOfWeek, column);
                picker.Dispose();
            }
        }

        [Fact]
        public void CalendarHeadingsShowWeekdaysAndCellsFollowThePointer()
        {
            using (var calendar = new SkinMonthCalendar(new SkinDateTimePicker()))
            {
                string[] names = (string[])Field(calendar, "week");
                // The weekday headings sit at Y = 25; ordered left to right, they match the week
                // array.
                var headings = calendar.Controls.OfType<SkinLabel>().Where(l => l.Location.Y == 25).OrderBy(l => l.Location.X).ToArray();
                Assert.Equal(names, headings.Select(l => l.Text).ToArray());

                DateTime day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                Control cell = Cell(calendar, day);
                Call(cell, "OnMouseEnter", EventArgs.Empty);
                // Hovering a cell paints it light blue and writes the weekday name, " -" and the
                // unpadded date into the status label; leaving makes the cell transparent again.
                Assert.Equal(Color.FromArgb(168, 219, 255), cell.BackColor);
                Label status = (Label)Field(calendar, "label1");
                Assert.Equal(names[(int)day.DayOfWeek] + " -" + day.Year + "-" + day.Month + "-1", status.Text);
                Call(cell, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(Color.Transparent, cell.BackColor);
            }
        }

        [Fact]
        public void DayOfNeighbouringMonthIsWrittenWithItsOwnMonth()
        {
            var picker = new SkinDateTimePicker();
            using (Form form = ShowHost(picker))
            {
                ToolStripDropDown drop;
                SkinMonthCalendar calendar = Open(picker, out drop);
                // The test expects the last cell to belong to a neighbouring month; picking it
                // writes that cell's own year and month.
                Control lastCell = calendar.Controls["day41"];
                DateTime day = (DateTime)lastCell.Tag;
                Assert.NotEqual(DateTime.Today.Month, day.Month);
                Call(lastCell, "OnMouseClick", Left(3, 3));
                Application.DoEvents();
                Assert.Equal(day.Year + "-" + day.Month + "-" + day.Day, picker.Text);
            }
        }

        // ---- SkinColorSelectPanel ----

        [Fact]
        public void SettingSelectedColorMovesSelectorAndRaisesEvent()
        {
            // The panel is 360 wide and 100 high, so hue maps one degree per pixel across and
            // luminance maps from the top down.
            var panel = new SkinColorSelectPanel { Size = new Size(360, 100) };
            using (Form form = ShowHost(panel))
            {
                Assert.Equal(ColorSelectMode.HSL, panel.SelectMode);
                int raised = 0;
                panel.SelectedColorChanged += (s, e) => raised++;
                RectangleF before = (RectangleF)panel.GetType().GetProperty("ColorSelectorRect", All).GetValue(panel);
                panel.SelectedColor = Color.FromArgb(0, 0, 255);
                RectangleF after = (RectangleF)panel.GetType().GetProperty("ColorSelectorRect", All).GetValue(panel);
                Assert.Equal(1, raised);
                // Pure blue has hue 240 and luminance 0.5, which places the centre at (240, 50);
                // ColorSelectorRect is offset 5 px up and left of that centre.
                Assert.Equal(240f, after.X + 5f, 1);
                Assert.Equal(50f, after.Y + 5f, 1);
                Assert.NotEqual(before, after);
                // Setting the same colour again raises no second event.
                panel.SelectedColor = Color.FromArgb(0, 0, 255);
                Assert.Equal(1, raised);

                // The selector is drawn where the colour sits: its dark ring crosses (240, 47).
                using (var bmp = new Bitmap(panel.Width, panel.Height))
                {
                    panel.DrawToBitmap(bmp, new Rectangle(Point.Empty, panel.Size));
                    // (240, 47) is 3 px above the selector's centre.
                    Color ring = bmp.GetPixel(240, 47);
                    Assert.True(ring.R < 60 && ring.G < 60 && ring.B < 60, ring.ToString());
                }
            }
        }

        [Fact]
        public void ClickSelectsHueFromXAndLuminanceFromY()
        {
            var panel = new SkinColorSelectPanel { Size = new Size(200, 100) };
            using (Form form = ShowHost(panel))
            {
                // On a 200x100 panel, x = 100 gives hue 100 x 360 / 200 = 180, and y = 25 gives
                // luminance 1 - 25 / 100 = 0.75.
                Call(panel, "OnMouseDown", Left(100, 25));
                Assert.Equal(180, panel.SelectedHsl.Hue);
                Assert.Equal(0.75, panel.SelectedHsl.Luminance, 3);
                Assert.Equal(ColorConverterEx.HSLToColor(panel.SelectedHsl), panel.SelectedColor);
                // Only the left button selects.
                Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
                Assert.Equal(180, panel.SelectedHsl.Hue);
            }
        }

        [Fact]
        public void DragFollowsThePointerClampedToTheControl()
        {
            var panel = new SkinColorSelectPanel { Size = new Size(200, 100) };
            using (Form form = ShowHost(panel))
            {
                // (50, 50) gives hue 90 and luminance 0.5. Points outside the panel are clamped:
                // (260, -40) acts as (200, 0), giving hue 360 and luminance 1, and (-30, 170) acts
                // as (0, 100), giving hue 0 and luminance 0.
                Call(panel, "OnMouseMove", Left(50, 50));
                Assert.Equal(90, panel.SelectedHsl.Hue);
                Assert.Equal(0.5, panel.SelectedHsl.Luminance, 3);
                Call(panel, "OnMouseMove", Left(260, -40));
                Assert.Equal(360, panel.SelectedHsl.Hue);
                Assert.Equal(1.0, panel.SelectedHsl.Luminance, 3);
                Call(panel, "OnMouseMove", Left(-30, 170));
                Assert.Equal(0, panel.SelectedHsl.Hue);
                Assert.Equal(0.0, panel.SelectedHsl.Luminance, 3);

                // Without the button, or with dragging off, moving changes nothing.
                Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 100, 50, 0));
                Assert.Equal(0, panel.SelectedHsl.Hue);
                panel.CanDragChangeColor = false;
                Call(panel, "OnMouseMove", Left(100, 50));
                Assert.Equal(0, panel.SelectedHsl.Hue);
            }
        }

        // ---- PassKey ----

        private static SkinButton Key(PassKey keys, int n)
        {
            // Keys are private fields named skinButton followed by a number.
            return (SkinButton)Field(keys, "skinButton" + n);
        }

        [Fact]
        public void PassKeyShowsAtItsPointAndTypesIntoTheBox()
        {
            var box = new TextBox();
            using (Form form = ShowHost(box))
            using (var keys = new PassKey(220, 180, box))
            {
                keys.Show();
                Application.DoEvents();
                // The keyboard appears at the point given to its constructor and holds 51
                // SkinButtons.
                Assert.Equal(new Point(220, 180), keys.Location);
                Assert.Equal(51, keys.Controls.OfType<SkinButton>().Count());

                // Each key appends its current caption to the text box.
                Click(Key(keys, 2));
                Click(Key(keys, 15));
                string typed = Key(keys, 2).Text + Key(keys, 15).Text;
                Assert.Equal(typed, box.Text);

                // Backspace (key 14) removes the last character, then does nothing on an empty box.
                Click(Key(keys, 14));
                Assert.Equal(typed.Substring(0, typed.Length - 1), box.Text);
                box.Text = "";
                Click(Key(keys, 14));
                Assert.Equal("", box.Text);
            }
        }

        [Fact]
        public void CaseKeySwitchesLettersAndShowsPressed()
        {
            var box = new TextBox();
            using (Form form = ShowHost(box))
            using (var keys = new PassKey(100, 100, box))
            {
                keys.Show();
                Application.DoEvents();
                // The stand-in's captions are digits, so a letter key is given a letter here as
                // the store would.
                SkinButton q = Key(keys, 15);
                q.Text = "q";
                SkinButton caseKey = (SkinButton)Field(keys, "cc_btn");
                // Centre samples the middle column 4 px above the bottom edge.
                Color up = Centre(caseKey);
                Image normal = caseKey.NormlBack;

                // The case key upper-cases the letter captions and swaps in its DownBack image so
                // that it looks pressed; a second click restores both.
                Click(caseKey);
                Assert.Equal("Q", q.Text);
                Assert.Same(caseKey.DownBack, caseKey.NormlBack);
                Assert.NotEqual(up, Centre(caseKey));
                Click(q);
                // Typing uses the caption as currently shown, so the upper-case letter is entered.
                Assert.Equal("Q", box.Text);

                Click(caseKey);
                Assert.Equal("q", q.Text);
                Assert.Same(normal, caseKey.NormlBack);
                Assert.Equal(up, Centre(caseKey));
            }
        }

        private static Color Centre(Control c)
        {
            using (var bmp = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new Rectangle(Point.Empty, c.Size));
                return bmp.GetPixel(c.Width / 2, c.Height - 4);
            }
        }

        [Fact]
        public void SymbolKeyWithTheStandInTexts()
        {
            var box = new TextBox();
            using (Form form = ShowHost(box))
            using (var keys = new PassKey(100, 100, box))
            {
                keys.Show();
                Application.DoEvents();
                SkinButton digit = Key(keys, 2);
                SkinButton q = Key(keys, 15);
                q.Text = "q";
                string face = digit.Text;
                SkinButton symbolKey = (SkinButton)Field(keys, "dot_radio");

                Click(symbolKey);
                // The marker text is "5874" with the stand-in, longer than the one character the
                // handler compares, so the two-faced keys keep their face; the letters keep their
                // case and the key shows pressed.
                Assert.Equal(face, digit.Text);
                Assert.Equal("q", q.Text);
                Assert.Same(symbolKey.DownBack, symbolKey.NormlBack);

                Click(symbolKey);
                Assert.Equal(face, digit.Text);
                Assert.Equal("q", q.Text);
                Assert.NotSame(symbolKey.DownBack, symbolKey.NormlBack);
            }
        }

        [Fact]
        public void CloseAndCancelKeysCloseTheKeyboard()
        {
            var box = new TextBox();
            using (Form form = ShowHost(box))
            {
                // Keys 48 and 49 each close the keyboard; a form shown modelessly is disposed when
                // it closes.
                foreach (int n in new[] { 48, 49 })
                {
                    var keys = new PassKey(100, 100, box);
                    bool closed = false;
                    keys.FormClosed += (s, e) => closed = true;
                    keys.Show();
                    Application.DoEvents();
                    Click(Key(keys, n));
                    Assert.True(closed);
                    Assert.True(keys.IsDisposed);
                }
            }
        }

        // ---- SkinFileTansfersContainer ----

        private class Captions : IFileTransfersItemText
        {
            /// <summary>
            /// Short fixed captions make it possible to tell which property fills which link.
            /// </summary>
            public string Save { get { return "s"; } }
            public string SaveTo { get { return "st"; } }
            public string RefuseReceive { get { return "r"; } }
            public string CancelTransfers { get { return "c"; } }
        }

        [Fact]
        public void ContainerAddsSearchesAndRemovesItems()
        {
            var container = new SkinFileTansfersContainer();
            using (Form form = ShowHost(container))
            {
                SkinFileTransfersItem a = container.AddItem("a", "sending", "a.txt", null, 10, FileTransfersItemStyle.Send);
                SkinFileTransfersItem b = container.AddItem("b", "offered", "b.zip", null, 2048, FileTransfersItemStyle.ReadyReceive);
                Application.DoEvents();
                // Items are stacked from the top with no gap between them.
                Assert.Equal(0, a.Top);
                Assert.Equal(a.Bottom, b.Top);
                Assert.Equal("b.zip", b.FileName);

                // Search by name ignores case, takes a predicate as well, and returns null when
                // nothing matches.
                Assert.Same(a, container.Search("A"));
                Assert.Same(b, container.Search(i => i.FileSize > 1000));
                Assert.Null(container.Search("none"));

                // Removal works by item, by name ignoring case, or by predicate; the predicate
                // removes the item of size 1 and keeps "y".
                container.RemoveItem(a);
                Assert.Null(container.Search("a"));
                container.RemoveItem("B");
                Assert.Empty(container.Controls);

                container.AddItem("x", "x", "x", null, 1, FileTransfersItemStyle.Send);
                container.AddItem("y", "y", "y", null, 2, FileTransfersItemStyle.Send);
                container.RemoveItem(i => i.FileSize == 1);
                Assert.Single(container.Controls);
                Assert.Equal("y", container.Controls[0].Name);
            }
        }

        [Fact]
        public void CaptionProviderReachesEveryItemsLinks()
        {
            var container = new SkinFileTansfersContainer();
            using (Form form = ShowHost(container))
            {
                // The five-argument overload adds an item without the extra text argument.
                SkinFileTransfersItem send = container.AddItem("s", "s.txt", null, 1, FileTransfersItemStyle.Send);
                SkinFileTransfersItem offer = container.AddItem("o", "o.txt", null, 1, FileTransfersItemStyle.ReadyReceive);
                Application.DoEvents();
                // The default provider's captions are the stand-in store's texts.
                Assert.Equal(new[] { "3562" }, Links(send));
                // A send item shows one visible link and a ready-to-receive item shows three.
                Assert.Equal(new[] { "6484", "6492", "6508" }, Links(offer));

                var captions = new Captions();
                // The container passes the same provider instance to every item and rewrites their
                // links: cancel for a send item; save, save to and refuse for an offer.
                container.FileTransfersItemText = captions;
                Assert.Same(captions, send.FileTransfersText);
                Assert.Same(captions, offer.FileTransfersText);
                Assert.Equal(new[] { "c" }, Links(send));
                Assert.Equal(new[] { "s", "st", "r" }, Links(offer));
            }
        }

        [Fact]
        public void ClickedLinksRaiseTheirItemsEvents()
        {
            var container = new SkinFileTansfersContainer();
            using (Form form = ShowHost(container))
            {
                SkinFileTransfersItem send = container.AddItem("send1", "sending", "s.txt", null, 1, FileTransfersItemStyle.Send);
                SkinFileTransfersItem offer = container.AddItem("offer1", "offered", "o.txt", null, 1, FileTransfersItemStyle.ReadyReceive);
                var raised = new System.Collections.Generic.List<string>();
                foreach (SkinFileTransfersItem item in new[] { send, offer })
                {
                    item.SaveClick += (s, e) => raised.Add(((Control)s).Name + " save");
                    item.SaveToClick += (s, e) => raised.Add(((Control)s).Name + " save to");
                    item.RefuseReceiveClick += (s, e) => raised.Add(((Control)s).Name + " refuse");
                    item.CancelTransfersClick += (s, e) => raised.Add(((Control)s).Name + " cancel");
                }
                Application.DoEvents();

                Point cancel = ((Control)Field(send, "linkCancel")).PointToScreen(new Point(5, 5));
                Point refuse = ((Control)Field(offer, "linkRefuse")).PointToScreen(new Point(5, 5));
                // xdotool clicks 5 px inside each link, with pauses between, while the loop below
                // pumps messages until the process exits so the clicks reach the controls.
                var xdo = System.Diagnostics.Process.Start("bash", "-c \"sleep 0.3; xdotool mousemove " + cancel.X + " " + cancel.Y
                    + " click 1 sleep 0.6 mousemove " + refuse.X + " " + refuse.Y + " click 1 sleep 0.3\"");
                while (!xdo.HasExited)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                // Only the clicked links raise events, and each event's sender is the item that
                // owns the link.
                Assert.Equal(new[] { "send1 cancel", "offer1 refuse" }, raised);
            }
        }

        private static string[] Links(SkinFileTransfersItem item)
        {
            // Returns the texts of the visible links in the order of the item's Controls
            // collection.
            return item.Controls.OfType<LinkLabel>().Where(l => l.Visible).Select(l => l.Text).ToArray();
        }
    }
}
