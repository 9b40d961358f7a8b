/*
 * Runs a full-screen lucky-wheel window drawn over the game scene. It has a left column of tab
 * buttons and a right content area whose contents depend on each tab's type: a spinner ring or
 * grid, a box grid, roll-call cards, or a gift-code form. setLuckyWheelScr takes the tab data and
 * a ticket item id, lays the window out, builds one button per tab and selects tab 0 through
 * doClickTab, which rebuilds that tab's datas vector and its own controls. Each frame, update
 * recounts tickets and advances the transition and spinner, updateKey sends input to the current
 * tab's controls, and paint draws that tab's content once the opening transition has finished.
 */
using System;
using Mod.CustomGraphics;
using Mod.UI.Models;
using Mod.GalviTo;

namespace Mod.UI
{
    /// <summary>
    /// Screen subclass whose state belongs to the currently selected tab; server replies come back
    /// through setSpinner, setCard and markGiftCodeUsed, which act on the selected tab or on every
    /// gift-code tab.
    /// </summary>
    public class LuckyWheelScr : mScreen
    {
        /// <summary>
        /// The code compares these against PanelType.type cast to int, so declaration order fixes
        /// the codes: LUCKY_SPINNER is 0 and LUCKY_GIFTCODE is 4. Any type other than gift-code or
        /// roll-call is painted and updated as ItemBox content.
        /// </summary>
        public enum LuckyType
        {
            LUCKY_SPINNER,
            LUCKY_SPINNER2,
            LUCKY_BOX,
            LUCKY_ROLLCALL,
            LUCKY_GIFTCODE
        }

        /// <summary>
        /// The single screen object that gI hands out, created on the first call.
        /// </summary>
        private static LuckyWheelScr instance;

        /// <summary>
        /// Window rectangle set by relayout; every child position is an offset from X and Y, so a
        /// relayout requires the tab content to be rebuilt.
        /// </summary>
        public int X;
        public int Y;
        public int W;
        public int H;
        /// <summary>
        /// Indexes both panels and Buttons; doClickTab sets it and resets it to 0 on each
        /// setLuckyWheelScr.
        /// </summary>
        public int currentTabIndex = 0;
        /// <summary>
        /// Item template id whose bag quantity checkNumTicket totals for the top bar.
        /// </summary>
        public int idTicket = 0;
        /// <summary>
        /// Title drawn at the top of the window; doClickTab replaces it with the selected panel's
        /// Description.
        /// </summary>
        public string tabName = string.Empty;
        /// <summary>
        /// Tab models in the same order as Buttons; paint, update and updateKey index it with
        /// currentTabIndex, so it must be set before the screen is shown.
        /// </summary>
        public PanelType[] panels;

        public static LuckyWheelScr gI()
        {
            if (instance == null)
            {
                instance = new LuckyWheelScr();
            }
            return instance;
        }

        /// <summary>
        /// Height of one gift-code row, used for drawing, for the scroll range and for the
        /// tap-to-row mapping in chamDongMa, so all three stay in step.
        /// </summary>
        private const int CODE_ROW_H = 18;
        /// <summary>
        /// Height of the currency bar; relayout keeps the window's top edge at or below it unless
        /// the screen is too short.
        /// </summary>
        private const int TOP_BAR_H = 15;
        /// <summary>
        /// Preferred window size; relayout shrinks it when the screen is narrower than 404 (400
        /// plus a 4 px margin) or shorter than 287 (270 plus the 15 px bar plus 2).
        /// </summary>
        private const int FULL_W = 400;
        private const int FULL_H = 270;

        /// <summary>
        /// Open/close transition rebuilt by relayout; paint offsets the window by its Y, and update
        /// leaves the screen once it reports done while closing.
        /// </summary>
        private UITransition anim;
        private Command btnClose;
        /// <summary>
        /// Tab buttons, one per panel in panel order, so the button at position i is the active one
        /// when currentTabIndex is i.
        /// </summary>
        private MyVector Buttons;

        /// <summary>
        /// Total quantity of the ticket item in the bag, recomputed every frame, together with the
        /// icon that is drawn beside it.
        /// </summary>
        private int numTicket = 0;
        private int TicketICON = 0;

        /// <summary>
        /// Animates the highlight across the current tab's ItemBox list; while it is spinning,
        /// updateKey accepts only stop input.
        /// </summary>
        private LuckySpinner spinner;
        /// <summary>
        /// Shared by the gift-code list and the roll-call cards; doClickTab sets it to null on
        /// every tab switch, and only those two tab types create a new one.
        /// </summary>
        private ScrollNew scroll;

        /// <summary>
        /// Created only for the two spinner tab types and null otherwise, which is why every use is
        /// null-checked.
        /// </summary>
        private ButtonCustom StopSpin, SpinnerX1, SpinnerX10;

        /// <summary>
        /// Gift-code field and its redeem button, created only by buildGiftCodeTab.
        /// </summary>
        private TField tfCode;
        private ButtonCustom btnRedeem;
        /// <summary>
        /// Gift-code list rectangle, set in buildGiftCodeTab and reused by paintGiftCode, the hit
        /// test in updateKeyGiftCode and the row mapping in chamDongMa.
        /// </summary>
        private int listX;
        private int listY;
        private int listW;
        private int listH;

        /// <summary>
        /// Box size and spacing for the item grids; relayout overwrites them, and the cell size
        /// finally comes from the box image's width when that image exists.
        /// </summary>
        private int cell = 34, gapX = 4, gapY = 3;
        /// <summary>
        /// True when the screen is smaller than the full window; it selects 25 px boxes and the
        /// centred jackpot label.
        /// </summary>
        private bool compact = false;
        private Image boxImg, boxImgF;
        /// <summary>
        /// Bounds of the last grid built by buildLoop or buildGrid; paint uses them to centre the
        /// compact jackpot text and to place the spin buttons below the grid.
        /// </summary>
        private int gridX, gridY, gridW, gridH;

        /// <summary>
        /// init calls relayout before btnClose exists, so placeClose returns early there; it is
        /// called again here once the image is set so that the button gets a position.
        /// </summary>
        public LuckyWheelScr()
        {
            init();
            btnClose = new Command(string.Empty, () => close());
            // Falls back to loading the texture directly when the shared close image is not
            // available.
            btnClose.img = ManagerUI.btnClose != null ? ManagerUI.btnClose : GameCanvas.loadImage("/mainImage/myTexture2dbtX.png");
            placeClose();
            btnClose.w = btnClose.img.getWidth();
            btnClose.h = btnClose.img.getHeight();
            btnClose.isPlaySoundButton = false;
            btnClose.cmdClosePanel = true;
        }

        /// <summary>
        /// Sets the default title, computes the layout and creates the spinner and an empty
        /// tab-button list.
        /// </summary>
        public void init()
        {
            tabName = "Vòng Quay May Mắn";
            relayout();
            spinner = new LuckySpinner();
            Buttons = new MyVector();
        }

        /// <summary>
        /// Fits the window to the screen. For example, on a 360x240 screen: W = max(300, 356) =
        /// 356, H = max(200, 240 - 15 - 2) = 223, and X = max(2, 2) = 2; Y starts at max(15, hh -
        /// 111).
        /// </summary>
        public void relayout()
        {
            W = FULL_W;
            H = FULL_H;
            compact = GameCanvas.h < 287 || GameCanvas.w < 404;
            if (GameCanvas.w < 404)
            {
                W = Math.Max(300, GameCanvas.w - 4);
            }
            if (GameCanvas.h < 287)
            {
                H = Math.Max(200, GameCanvas.h - TOP_BAR_H - 2);
            }
            X = Math.Max(2, (GameCanvas.w - W) / 2);
            Y = Math.Max(TOP_BAR_H, GameCanvas.hh - H / 2);
            // When H is held at its 200 px minimum on a very short screen, the window may still
            // overrun the bottom, so Y is pulled up, as far as 0, which may be over the top bar.
            if (Y + H > GameCanvas.h)
            {
                Y = Math.Max(0, GameCanvas.h - H);
            }
            // The 25 px boxes are used only when their art exists; otherwise even a compact layout
            // keeps the 34 px set.
            if (compact && ManagerUI.btnBox25 != null)
            {
                cell = 25;
                gapX = 4;
                gapY = 3;
                boxImg = ManagerUI.btnBox25;
                boxImgF = ManagerUI.btnBox25F;
            }
            else
            {
                cell = 34;
                gapX = 4;
                gapY = 3;
                boxImg = ManagerUI.btnBox34;
                boxImgF = ManagerUI.btnBox34F;
            }
            if (boxImg != null)
            {
                cell = boxImg.getWidth();
            }
            // A new transition object replaces the old one, so its start offsets match the new W
            // and H; this also discards any transition in progress.
            anim = new UITransition(5, -W, -H);
            placeClose();
        }

        /// <summary>
        /// Pins the close button 7 px from the window's right edge and half its height below the
        /// top; it does nothing until the button and its image exist.
        /// </summary>
        private void placeClose()
        {
            if (btnClose == null || btnClose.img == null)
            {
                return;
            }
            btnClose.x = X + W - btnClose.img.getWidth() - 7;
            btnClose.y = Y + btnClose.img.getHeight() / 2;
        }

        /// <summary>
        /// Squeezes a tall image into targetH by clipping. For an image 300 px tall and targetH
        /// 228: capH = min(24, 76) = 24, the top 204 rows are drawn in place, and the image is
        /// drawn again 72 px higher so that its last 24 rows fill the bottom strip. This keeps the
        /// image's bottom edge visible.
        /// </summary>
        private static void drawFitH(mGraphics g, Image img, int x, int y, int targetH)
        {
            int h = img.getHeight();
            if (targetH >= h)
            {
                g.drawImage(img, x, y, 0);
                return;
            }
            // The bottom strip is at most 24 px and at most a third of the target height.
            int capH = Math.Min(24, targetH / 3);
            GameCanvas.resetTrans(g);
            g.setClip(x, y, img.getWidth(), targetH - capH);
            g.drawImage(img, x, y, 0);
            GameCanvas.resetTrans(g);
            g.setClip(x, y + targetH - capH, img.getWidth(), capH);
            g.drawImage(img, x, y + targetH - h, 0);
            GameCanvas.resetTrans(g);
        }

        /// <summary>
        /// Centres a grid of cols boxes in the content area, at least 6 px from its left edge. With
        /// W = 400 and cell 34: the area starts at X + 116 and is 276 wide, the grid is 7 * 34 + 6
        /// * 4 = 262, so the result is X + 116 + 7.
        /// </summary>
        private int gridStartX(int cols)
        {
            int gridAreaX = X + 16 + W / 4;
            int gridAreaW = W - W / 4 - 24;
            int gridW2 = cols * cell + (cols - 1) * gapX;
            return gridAreaX + Math.Max(6, (gridAreaW - gridW2) / 2);
        }

        /// <summary>
        /// Fills the screen with four sample tabs and a fixed ticket id, then opens it through the
        /// normal entry point.
        /// </summary>
        public void setTest()
        {
            panels = TestPackager();
            int luckyTicket = 457;
            setLuckyWheelScr(panels, luckyTicket);

            PanelType[] TestPackager()
            {
                PanelType[] panelsTest = new PanelType[4];
                panelsTest[0] = new PanelType("Nổ Hu To", "Vòng quay Pikachu", 0, 100000, new Item[20]);
                panelsTest[1] = new PanelType("Vòng quay", "Vòng quay Black", 1, 0, new Item[35]);
                panelsTest[2] = new PanelType("Thử vận may", "Thử vận may", 2, 0, new Item[42]);
                panelsTest[3] = new PanelType("Điểm danh", "Điểm danh hàng ngày", 3, 0, new Item[30]);
                return panelsTest;
            }
        }

        /// <summary>
        /// Entry point for opening the screen with server data; a null or empty array returns and
        /// leaves the previous state untouched.
        /// </summary>
        public void setLuckyWheelScr(PanelType[] tabPanels, int idTicket)
        {
            if (tabPanels == null || tabPanels.Length == 0)
            {
                return;
            }
            this.idTicket = idTicket;
            // The layout must be computed before the buttons are built, because their width W/4 -
            // 15 depends on it so that they fit the W/4 sidebar.
            relayout();

            currentTabIndex = 0;
            // Clears the buttons from any earlier opening so that tabs are not added twice.
            Buttons?.removeAllElements();
            panels = tabPanels;

            for (int i = 0; i < tabPanels.Length; i++)
            {
                ButtonCustom btn = new ButtonCustom(W / 4 - 15, 24, doClickTab, tabPanels[i].Name, ManagerUI.btnMenuBar, ManagerUI.btnMenuBarF);
                btn.fontHold = mFont.tahoma_7b_dark;
                Buttons.addElement(btn);
            }
            // Selecting the first tab before switchToMe builds its datas, so the first update and
            // paint have content to work on.
            doClickTab(currentTabIndex);
            switchToMe();
        }

        /// <summary>
        /// Sets the number that the LUCKY_SPINNER tab shows as its jackpot; index is used as given.
        /// </summary>
        public void setNumberByIndex(int index, long number)
        {
            panels[index].number = number;
        }

        /// <summary>
        /// Draws the game scene first, then the currency bar, frame, sidebar and tab buttons; tab
        /// content and the close button appear only after the opening transition has finished and
        /// while the window is not closing.
        /// </summary>
        public override void paint(mGraphics g)
        {
            int panelX = X;
            // The transition's Y offset slides the frame in; the top bar and tab buttons are drawn
            // from panelX and panelY or from fixed screen positions.
            int panelY = Y + anim.getY();

            GameScr.gI().paint(g);

            PanelType p = panels[currentTabIndex];

            // ===== Top bar (currency) =====
            int barW = 240;
            // The 240 px bar is centred on the screen's half width and starts at y = barY -
            // TOP_BAR_H, which is 0.
            int barX = GameCanvas.hw - barW / 2;
            int barY = TOP_BAR_H;
            if (ManagerUI.panel4 != null)
            {
                g.drawImage(ManagerUI.panel4, barX, barY - TOP_BAR_H, 0);
            }
            else
            {
                g.setColor(0xCE5E0C);
                g.fillRect(barX, barY - TOP_BAR_H, barW, TOP_BAR_H);
            }
            g.drawImage(Panel.imgXu, barX + 11, barY - 7, 3);
            g.drawImage(Panel.imgLuong, barX + 11 + 59, barY - 8, 3);
            g.drawImage(Panel.imgLuongKhoa, barX + 140, barY - 7, 3);
            mFont.tahoma_7_yellow.drawString(g, Char.myCharz().xuStr + "", barX + 13 + 11, barY - 13, mFont.LEFT, mFont.tahoma_7_grey);
            mFont.tahoma_7_yellow.drawString(g, Char.myCharz().luongStr + "", barX + 10 + 59 + 11, barY - 13, mFont.LEFT, mFont.tahoma_7_grey);
            mFont.tahoma_7_yellow.drawString(g, Char.myCharz().luongKhoaStr + "", barX + 150, barY - 13, mFont.LEFT, mFont.tahoma_7_grey);

            // luckyTicket
            int ticketX = barX + 195;
            // Ticket icon and count come from checkNumTicket, which refreshes them every update.
            SmallImage.drawSmallImage(g, TicketICON, ticketX, barY - 7, 0, 3);
            mFont.tahoma_7_yellow.drawString(g, NinjaUtil.getMoneys(numTicket), ticketX + 15, barY - 13, mFont.LEFT, mFont.tahoma_7_grey);

            // ===== Main panel =====
            if (ManagerUI.panel0 != null && W == ManagerUI.panel0.getWidth())
            {
                // Frame art is used only when W matches its width, that is when the window has not
                // been narrowed; its height is fitted with drawFitH.
                drawFitH(g, ManagerUI.panel0, panelX, panelY, H);
            }
            else
            {
                // Fallback: shadow, dark border + light inner bg
                g.setColor(0, 0.5f); g.fillRect(panelX + 4, panelY + 4, W, H, 2);
                g.setColor(0x222222); g.fillRect(panelX, panelY, W, H, 2);
                g.setColor(0xE7DFD2); g.fillRect(panelX + 1, panelY + 1, W - 2, H - 2, 2);
            }

            // Tab title (top center)
            if (ManagerUI.panel5 != null)
            {
                // Title plate image centred at the top; without it, a rounded box sized to the
                // title text is drawn instead.
                g.drawImage(ManagerUI.panel5, panelX + W / 2 - ManagerUI.panel5.getWidth() / 2, panelY + 4);
            }
            else
            {
                g.setColor(0x1B2A41, 0.95f);
                int tw = mFont.tahoma_7b_white.getWidth(tabName);
                g.fillRect(panelX + W / 2 - tw / 2 - 9, panelY + 4, tw + 16, 24, 5);
            }
            mFont.tahoma_7b_white.drawString(g, tabName, panelX + W / 2, panelY + 10, mFont.CENTER);

            // Left sidebar for tab buttons
            int navW = W / 4;
            // Sidebar art is used only at full width; narrower windows get a translucent rectangle
            // of the same size.
            if (ManagerUI.panel1 != null && W == FULL_W)
            {
                drawFitH(g, ManagerUI.panel1, panelX + 8, panelY + 35, H - 42);
            }
            else
            {
                g.setColor(0x1B2A41, 0.18f);
                g.fillRect(panelX + 8, panelY + 35, navW, H - 42, 2);
            }

            // Tab buttons
            int btnX = 15;
            // Tab buttons stack down the sidebar from 40 px below the panel top, each followed by
            // a 5 px gap.
            int btnY = 40;
            for (int i = 0; i < Buttons.size(); i++)
            {
                ButtonCustom btn = (ButtonCustom)Buttons.elementAt(i);
                btn.paint(g, panelX + btnX, panelY + btnY);
                btnY += btn.h + 5;
            }

            // Right content area
            if (ManagerUI.panel2 != null && W == FULL_W)
            {
                // The content area begins 16 px plus the sidebar width from the left and leaves 24
                // px for margins on the right.
                drawFitH(g, ManagerUI.panel2, panelX + 16 + navW, panelY + 35, H - 42);
            }
            else
            {
                g.setColor(0x1B2A41, 0.18f);
                g.fillRect(panelX + 16 + navW, panelY + 35, W - navW - 24, H - 42, 2);
            }

            if (anim.isDone && !anim.closing)
            {
                // Draw content of current tab
                if (p.type == (int)LuckyType.LUCKY_GIFTCODE)
                {
                    paintGiftCode(g, p);
                }
                else if (p.type != (int)LuckyType.LUCKY_ROLLCALL)
                {
                    int loopSize = p.datas.size();
                    for (int i = 0; i < loopSize; i++)
                    {
                        ((ItemBox)p.datas.elementAt(i)).paint(g);
                    }
                }
                else
                {
                    // The roll-call cards are clipped to the content area and shifted up by the
                    // scroll offset; resetTrans then clears both before the other content is
                    // drawn.
                    if (scroll != null)
                    {
                        g.setClip(Math.Max(panelX + 16 + navW, 0), panelY + 35, W - navW - 24, H - 42);
                        g.translate(0, -scroll.cmx);
                    }
                    for (int i = 0; i < p.datas.size(); i++)
                    {
                        ((Card)p.datas.elementAt(i)).paint(g);
                    }
                    if (scroll != null)
                    {
                        GameCanvas.resetTrans(g);
                    }
                }

                // The ring tab shows its jackpot number: in the full layout on a plate image
                // beside the ring, in the compact layout centred in the ring's empty middle using
                // the grid bounds recorded by buildLoop.
                if (p.type == (int)LuckyType.LUCKY_SPINNER)
                {
                    if (!compact && ManagerUI.panel3 != null)
                    {
                        int hx = panelX + navW + 32 + 24 + 4;
                        int hy = panelY + 77;
                        g.drawImage(ManagerUI.panel3, hx, hy, 0);
                        mFont.bigNumber_yellow.drawString(g, mSystem.numberTostring2(p.number), hx + ManagerUI.panel3.getWidth() / 2 + 47, hy + ManagerUI.panel3.getHeight() / 2 + 10 + 7, mFont.LEFT);
                    }
                    else
                    {
                        int hcx = gridX + gridW / 2;
                        int hcy = gridY + gridH / 2;
                        mFont.tahoma_7b_white.drawString(g, "NỔ HŨ", hcx, hcy - 16, mFont.CENTER);
                        mFont.bigNumber_yellow.drawString(g, mSystem.numberTostring2(p.number), hcx, hcy - 3, mFont.CENTER);
                    }
                }

                // Footer buttons
                if (p.type == (int)LuckyType.LUCKY_SPINNER || p.type == (int)LuckyType.LUCKY_SPINNER2)
                {
                    // sx is the horizontal centre of the content area; the buttons go 5 px below
                    // the grid, but never lower than 30 px above the window's bottom.
                    int sx = panelX + 16 + navW + (W - navW - 24) / 2;
                    int syBottom = Math.Min(gridY + gridH + 5, panelY + H - 30);
                    // While spinning only the stop button is shown; otherwise the X1 and X10
                    // buttons sit left and right of centre, 12 px apart.
                    if (spinner.IsSpinning())
                    {
                        if (StopSpin != null) StopSpin.paint(g, sx - StopSpin.w / 2, syBottom);
                    }
                    else
                    {
                        if (SpinnerX1 != null) SpinnerX1.paint(g, sx - SpinnerX1.w - 6, syBottom);
                        if (SpinnerX10 != null) SpinnerX10.paint(g, sx + 6, syBottom);
                    }
                }

                btnClose.paint(g);
            }
        }

        /// <summary>
        /// Keys reach the code field only while it has focus and the gift-code tab is selected; the
        /// base handler always runs.
        /// </summary>
        public override void keyPress(int keyCode)
        {
            if (tfCode != null && tfCode.isFocus && panels != null
                && panels[currentTabIndex].type == (int)LuckyType.LUCKY_GIFTCODE)
            {
                tfCode.keyPressed(keyCode);
            }
            base.keyPress(keyCode);
        }

        /// <summary>
        /// Input dispatch for one frame. While a spin is running, any ASCII key or the stop button
        /// ends it, and the method returns before tabs, scroll or close are handled.
        /// </summary>
        public override void updateKey()
        {
            if (spinner.IsSpinning())
            {
                if (GameCanvas.keyAsciiPress != 0)
                {
                    GameCanvas.keyAsciiPress = 0;
                    stopSpin(panels[currentTabIndex].datas);
                }
                StopSpin?.updateKey(panels[currentTabIndex].datas, 0);
                return;
            }

            // The first argument given to each button's updateKey matches what its callback casts:
            // 1 or 10 for doSpinner, the tab index for doClickTab, and datas for stopSpin.
            scroll?.updateMenuKey();
            SpinnerX1?.updateKey(1, 0);
            SpinnerX10?.updateKey(10, 0);

            if (btnClose.isPointerPressInside())
            {
                btnClose.performAction();
            }

            for (int i = 0; i < Buttons.size(); i++)
            {
                ((ButtonCustom)Buttons.elementAt(i)).updateKey(i, 0);
            }

            // Sends input to the current tab's content by type, mirroring the branches in paint.
            if (panels[currentTabIndex].type == (int)LuckyType.LUCKY_GIFTCODE)
            {
                updateKeyGiftCode(panels[currentTabIndex]);
            }
            else if (panels[currentTabIndex].type != (int)LuckyType.LUCKY_ROLLCALL)
            {
                for (int i = 0; i < panels[currentTabIndex].datas.size(); i++)
                {
                    ((ItemBox)panels[currentTabIndex].datas.elementAt(i)).updateKey(i);
                }
            }
            else
            {
                for (int i = 0; i < panels[currentTabIndex].datas.size(); i++)
                {
                    Card c = (Card)panels[currentTabIndex].datas.elementAt(i);
                    // Without a scroll each card handles input directly; with one, taps outside
                    // the scroll area or during a drag leave updateKey before base.updateKey is
                    // reached.
                    if (scroll == null)
                    {
                        c.updateKey(i, 0);
                    }
                    else
                    {
                        if (!GameCanvas.isPointer(scroll.x, scroll.y, scroll.maxW, scroll.maxH)) return;
                        if (scroll.pointerIsDowning) return;

                        // Converts the card's top to visible coordinates by subtracting the scroll
                        // offset; cards entirely above or below the visible band are skipped, and
                        // partly visible ones still respond.
                        int cardY = c.button.y - scroll.cmx;
                        int cardBottom = cardY + c.button.h;
                        int boundTop = scroll.y;
                        int boundBottom = scroll.y + scroll.maxH;
                        // chỉ tương tác với card đang hiện trong clip scroll
                        if (cardBottom <= boundTop || cardY >= boundBottom) continue;
                        c.updateKey(i, scroll.cmx);
                    }
                }
            }

            base.updateKey();
        }

        /// <summary>
        /// Per-frame order: the game scene underneath, the ticket count, the transition, popups,
        /// scroll, text field, then the spinner on the current tab's boxes.
        /// </summary>
        public override void update()
        {
            GameScr.gI().update();
            checkNumTicket();
            anim.update();
            PopUpCustom.update();
            scroll?.moveCamera();
            tfCode?.update();
            spinner?.update(panels[currentTabIndex].datas);
            // close only starts the closing transition; the screen actually switches back to the
            // game here, once that transition has finished.
            if (anim.isDone && anim.closing)
            {
                GameScr.gI().switchToMe();
            }
        }

        /// <summary>
        /// Clears chat popups and dialogs, hides the main game panel and starts the opening
        /// transition before becoming the active screen.
        /// </summary>
        public override void switchToMe()
        {
            ChatPopup.currChatPopup = null;
            InfoDlg.hide();
            SoundMn.gI().panelOpen();
            GameScr.isPaintOther = true;
            GameCanvas.panel.hideNow();
            anim.show();
            base.switchToMe();
        }

        /// <summary>
        /// Plays the close sound and clears pointer events so that the closing tap does not reach
        /// whatever lies beneath.
        /// </summary>
        public override void close()
        {
            anim.close();
            SoundMn.gI().buttonClose();
            GameCanvas.clearAllPointerEvent();
        }

        /// <summary>
        /// selectIndex arrives as a boxed int. Every click rebuilds the selected tab, even when it
        /// is already active: all tab-specific controls are set to null first, so that the previous
        /// tab's buttons, field or scroll cannot receive input, and then only the new type's
        /// controls are created.
        /// </summary>
        public void doClickTab(object selectIndex)
        {
            currentTabIndex = (int)selectIndex;
            PanelType p = panels[currentTabIndex];
            tabName = p.Description;

            for (int i = 0; i < Buttons.size(); i++)
            {
                bool active = i == currentTabIndex;
                ((ButtonCustom)Buttons.elementAt(i)).setActive(active);

                if (active)
                {
                    scroll = null;
                    SpinnerX1 = null;
                    SpinnerX10 = null;
                    StopSpin = null;
                    tfCode = null;
                    btnRedeem = null;

                    if (p.type == (int)LuckyType.LUCKY_GIFTCODE)
                    {
                        buildGiftCodeTab(p);
                    }

                    if (p.type == (int)LuckyType.LUCKY_SPINNER)
                    {
                        // A 7x5 ring holds 7 + 3 + 7 + 3 = 20 boxes, which buildLoop reads in
                        // order from p.items, so this tab needs at least 20 items.
                        p.datas = buildLoop(gridStartX(7), Y + 40, cell, cell, 7, 5, gapX, gapY, p.items);

                        SpinnerX1 = new ButtonCustom(W / 5 - 15, 24, doSpinner, "Quay X1", ManagerUI.btnPlay, ManagerUI.btnPlayF);
                        SpinnerX10 = new ButtonCustom(W / 5 - 15, 24, doSpinner, "Quay X10", ManagerUI.btnPlay, ManagerUI.btnPlayF);
                        SpinnerX1.fontHold = SpinnerX10.fontHold = mFont.tahoma_7b_dark;
                        StopSpin = new ButtonCustom(W / 5 - 15, 24, stopSpin, string.Empty, ManagerUI.btnStop, ManagerUI.btnStopF);
                    }

                    if (p.type == (int)LuckyType.LUCKY_SPINNER2)
                    {
                        // Full grid with 7 columns; the row count follows the item count, and the
                        // boxes are built with isBox false.
                        p.datas = buildGrid(gridStartX(7), Y + 40, cell, cell, 7, gapX, gapY, p.items, false);

                        SpinnerX1 = new ButtonCustom(W / 5 - 15, 24, doSpinner, "Quay X1", ManagerUI.btnPlay, ManagerUI.btnPlayF);
                        SpinnerX10 = new ButtonCustom(W / 5 - 15, 24, doSpinner, "Quay X10", ManagerUI.btnPlay, ManagerUI.btnPlayF);
                        SpinnerX1.fontHold = SpinnerX10.fontHold = mFont.tahoma_7b_dark;
                        StopSpin = new ButtonCustom(W / 5 - 15, 24, stopSpin, string.Empty, ManagerUI.btnStop, ManagerUI.btnStopF);
                    }

                    if (p.type == (int)LuckyType.LUCKY_BOX)
                    {
                        // Same grid layout, but with isBox true for the box-opening tab.
                        p.datas = buildGrid(gridStartX(7), Y + 40, cell, cell, 7, gapX, gapY, p.items, true);
                    }

                    if (p.type == (int)LuckyType.LUCKY_ROLLCALL)
                    {
                        // Roll-call cards in 3 columns with 20 px horizontal and 4 px vertical
                        // gaps; buildGridCard also creates the scroll.
                        p.datas = buildGridCard(X + 16 + W / 4 + 6, Y + 40, 3, 20, 4, p.cards);
                    }
                }
            }
        }

        /// <summary>
        /// Sends one request with quantity 1 for the current tab when selectIndex is a position
        /// inside datas.
        /// </summary>
        public void doClickBox(int selectIndex)
        {
            for (int i = 0; i < panels[currentTabIndex].datas.size(); i++)
            {
                if (i == selectIndex)
                {
                    Service.gI().SendCrackBall(4, currentTabIndex, 1);
                }
            }
        }

        /// <summary>
        /// card is the boxed card index; pending pointer events are cleared so the same tap does
        /// not trigger again.
        /// </summary>
        public void doClickCard(object card)
        {
            GameCanvas.clearAllPointerEvent();
            Service.gI().SendRollCall(5, currentTabIndex, (int)card);
        }

        /// <summary>
        /// quantity is the boxed 1 or 10 from the spin buttons; it is sent with the current tab
        /// index.
        /// </summary>
        public void doSpinner(object quantity)
        {
            GameCanvas.clearAllPointerEvent();
            Service.gI().SendCrackBall(4, currentTabIndex, (int)quantity);
        }

        /// <summary>
        /// A result of 0 or more is the index in datas of the winning box; the ring tab spins in
        /// Loop mode and the other types in Random mode, and the winning box is marked when the
        /// spin ends. A negative result skips the spin and shows items in a popup dialog.
        /// </summary>
        public void setSpinner(int result, MyVector items)
        {
            if (result >= 0)
            {
                LuckySpinner.SpinMode mode = panels[currentTabIndex].type == (int)LuckyType.LUCKY_SPINNER
                    ? LuckySpinner.SpinMode.Loop
                    : LuckySpinner.SpinMode.Random;
                spinner?.Start(result, mode, panels[currentTabIndex].datas, items, () => ResultSpinning(result));
            }
            else
            {
                GameCanvas.startPopupDlg(items);
            }
        }

        /// <summary>
        /// Marks the card at index as claimed, both in the card model, so that a later rebuild by
        /// buildGridCard keeps the caption, and on its button right away.
        /// </summary>
        public void setCard(int index)
        {
            Card card = (Card)panels[currentTabIndex].datas.elementAt(index);
            if (card != null)
            {
                panels[currentTabIndex].cards[index].action = 1;
                card.button.setCaption("Đã nhận");
                card.button.setActive(true);
                card.button.font = mFont.tahoma_7b_dark;
                card.button.fontHold = null;
            }
        }

        /// <summary>
        /// Stops all sounds, then asks the spinner to stop on the given box list.
        /// </summary>
        public void stopSpin(object b)
        {
            SoundMn.gI().stopAll();
            spinner?.StopSpin((MyVector)b);
        }

        /// <summary>
        /// Totals the quantity of every bag stack whose template id equals idTicket; stacks of 5
        /// and 12 give 17. Runs every frame, so a change in the bag shows on the next update.
        /// </summary>
        private void checkNumTicket()
        {
            numTicket = 0;
            TicketICON = ItemTemplates.getIcon((short)idTicket);

            Item[] inventory = Char.myCharz().arrItemBag;
            for (int i = 0; i < inventory.Length; i++)
            {
                if (inventory[i] != null && inventory[i].template.id == idTicket)
                {
                    numTicket += inventory[i].quantity;
                }
            }
        }

        /// <summary>
        /// Highlights the winning box; result must be a valid index in the current tab's datas.
        /// </summary>
        private void ResultSpinning(int result)
        {
            ((ItemBox)panels[currentTabIndex].datas.elementAt(result)).setResult(true);
        }

        // Số ô trống hiện tại trong túi.
        private static int emptyBagSlots()
        {
            // When there is no character or no bag, 0 is returned, so the gift-code tab then
            // treats the bag as full.
            var me = Char.myCharz();
            Item[] arr = me == null ? null : me.arrItemBag;
            if (arr == null) return 0;
            int n = 0;
            for (int i = 0; i < arr.Length; i++) if (arr[i] == null) n++;
            return n;
        }

        // ===== Tab Giftcode =====
        private void buildGiftCodeTab(PanelType panel)
        {
            // Uses the same content rectangle as paint: right of the sidebar and below the title.
            int ax = X + 16 + W / 4;
            int ay = Y + 35;
            int aw = W - W / 4 - 24;
            int ah = H - 42;

            // The code field is 118 px wide; its height falls back to 20 when mScreen.ITEM_HEIGHT
            // is not positive.
            tfCode = new TField
            {
                x = ax + 10, y = ay + 14, width = 118,
                height = mScreen.ITEM_HEIGHT > 0 ? mScreen.ITEM_HEIGHT : 20,
                name = "Nhập mã",
            };
            tfCode.setIputType(TField.INPUT_ALPHA_NUMBER_ONLY);
            tfCode.setMaxTextLenght(30);
            // Only PC starts with focus; on other platforms tapping the field opens a text box.
            tfCode.isFocus = GamePlayer.isPC;

            btnRedeem = new ButtonCustom(85, 24, doRedeemGiftCode, "Nhận", ManagerUI.btnMenuBar, ManagerUI.btnMenuBarF);
            btnRedeem.fontHold = mFont.tahoma_7b_dark;
            // Centres the redeem button under the field, 14 px below it.
            btnRedeem.x = tfCode.x + (tfCode.width - btnRedeem.w) / 2;
            btnRedeem.y = tfCode.y + tfCode.height + 14;

            // The code list fills the rest of the content area, starting 140 px in, with 10 px
            // margins.
            listX = ax + 140;
            listY = ay + 10;
            listW = aw - 150;
            listH = ah - 20;
            int n = panel.codes == null ? 0 : panel.codes.Length;
            // The scroll range is the rows' total height minus the visible height (listH - 8,
            // matching the clip). With H = 270, listH is 208, so 12 codes give 216 - 200 = 16 px.
            int maxScroll = Math.Max(0, n * CODE_ROW_H - (listH - 8));
            scroll = new ScrollNew(listX, listY, listW, listH, CODE_ROW_H, n, maxScroll, true);
        }

        /// <summary>
        /// Draws the field, the redeem button with usage hints, and the scrollable code list; it
        /// does nothing until buildGiftCodeTab has created the field.
        /// </summary>
        private void paintGiftCode(mGraphics g, PanelType panel)
        {
            if (tfCode == null) return;

            tfCode.paint(g);
            // Resets translation and clip before the button is drawn at absolute coordinates.
            GameCanvas.resetTrans(g);
            btnRedeem.paint(g, btnRedeem.x, btnRedeem.y);
            // Recomputed every frame, so the button's dimmed state follows the bag as it changes.
            int freeSlots = emptyBagSlots();
            // làm mờ nút Nhận khi hành trang đầy
            if (freeSlots == 0)
            {
                g.setColor(0, 0.45f);
                g.fillRect(btnRedeem.x, btnRedeem.y, btnRedeem.w, btnRedeem.h, 4);
            }

            // Hints stack under the button; the full-bag message pushes the generic hint down by
            // two lines (22 px).
            int tipY = btnRedeem.y + btnRedeem.h + 6;
            int tipCx = btnRedeem.x + btnRedeem.w / 2;
            if (freeSlots == 0)
            {
                mFont.tahoma_7b_red.drawString(g, "Hành trang đã đầy", tipCx, tipY, mFont.CENTER);
                mFont.tahoma_7_grey.drawString(g, "dọn bớt rồi nhập mã", tipCx, tipY + 11, mFont.CENTER);
                tipY += 22;
            }
            mFont.tahoma_7.drawString(g, "Bấm mã bên phải để điền nhanh", tipCx, tipY, mFont.CENTER);

            // khung danh sách mã (nhấn để điền nhanh)
            g.setColor(0, 0.25f);
            g.fillRect(listX + 2, listY + 3, listW, listH, 4);
            g.setColor(0x8B3A1A);
            g.fillRect(listX, listY, listW, listH, 4);
            g.setColor(0xFFF2D6);
            g.fillRect(listX + 1, listY + 1, listW - 2, listH - 2, 4);

            // With no codes, a placeholder message is shown and the scroll is not drawn.
            int n = panel.codes == null ? 0 : panel.codes.Length;
            if (n == 0)
            {
                mFont.tahoma_7_grey.drawString(g, "Chưa có mã công khai", listX + listW / 2, listY + listH / 2 - 6, mFont.CENTER);
                return;
            }
            // The clip is inset 4 px at top and bottom; rows start at listY + 4 and shift by the
            // scroll offset, the same origin that chamDongMa uses to map taps.
            g.setClip(listX + 1, listY + 4, listW - 2, listH - 8);
            g.translate(0, -scroll.cmx);
            for (int i = 0; i < n; i++)
            {
                int rowY = listY + 4 + i * CODE_ROW_H;
                // Every odd row gets a faint shaded band.
                if (i % 2 == 1)
                {
                    g.setColor(0, 0.06f);
                    g.fillRect(listX + 2, rowY, listW - 4, CODE_ROW_H);
                }
                mFont.tahoma_7b_dark.drawString(g, panel.codes[i], listX + 8, rowY + 3, mFont.LEFT);
                if (panel.codeUsed != null && panel.codeUsed[i])
                {
                    mFont.tahoma_7_green.drawString(g, "(Đã nhận)", listX + 8 + mFont.tahoma_7b_dark.getWidth(panel.codes[i]) + 6, rowY + 3, mFont.LEFT);
                }
                // ghi chú (+ Tân thủ) cắt gọn vào phần còn lại của dòng
                string note = panel.codeNotes != null ? panel.codeNotes[i] : string.Empty;
                // The extra tag is appended after any existing note, with a separator only when
                // the note is not empty.
                if (panel.codeTanBinh != null && panel.codeTanBinh[i])
                {
                    note = (note.Length > 0 ? note + " · " : "") + "Tân thủ";
                }
                if (note.Length > 0)
                {
                    // When the used label is shown, its width plus 6 px is reserved so that the
                    // note does not overlap it.
                    int noticeW = panel.codeUsed != null && panel.codeUsed[i]
                        ? mFont.tahoma_7_green.getWidth("(Đã nhận)") + 6 : 0;
                    // Space left for the note. For example, listW 226 and a 60 px code with no
                    // label give 226 - 16 - 60 - 0 - 8 = 142 px; with less than 20 px the note is
                    // not drawn.
                    int avail = listW - 16 - mFont.tahoma_7b_dark.getWidth(panel.codes[i]) - noticeW - 8;
                    if (avail >= 20)
                    {
                        // Only the first wrapped line is drawn, right-aligned 8 px from the list's
                        // edge, with an ellipsis when the note wrapped.
                        string[] cut = mFont.tahoma_7_grey.splitFontArray(note, avail);
                        mFont.tahoma_7_grey.drawString(g, cut.Length > 1 ? cut[0] + "…" : cut[0], listX + listW - 8, rowY + 3, mFont.RIGHT);
                    }
                }
            }
            // The translation is cleared before the scrollbar is drawn, so the bar stays fixed
            // while the rows move.
            GameCanvas.resetTrans(g);
            scroll.paint(g);
        }

        /// <summary>
        /// On a completed tap: tapping the field focuses it on PC or opens a text box elsewhere,
        /// unless the bag is full; tapping the list fills in a code; on non-PC platforms, tapping
        /// anywhere except the redeem button removes focus.
        /// </summary>
        private void updateKeyGiftCode(PanelType panel)
        {
            if (tfCode == null) return;
            bool bagFull = emptyBagSlots() == 0;
            if (GameCanvas.isPointerJustRelease && GameCanvas.isPointerClick)
            {
                if (GameCanvas.isPointerHoldIn(tfCode.x, tfCode.y, tfCode.width, tfCode.height))
                {
                    if (bagFull)
                    {
                        GameCanvas.clearAllPointerEvent();
                        tfCode.isFocus = false;
                        Toast.show("Hành trang đã đầy, dọn bớt đồ rồi nhập mã nhé", Toast.Kind.Error);
                        return;
                    }
                    else if (GamePlayer.isPC) tfCode.isFocus = true;
                    else tfCode.setTextBox();
                }
                else if (GameCanvas.isPointerHoldIn(listX, listY, listW, listH))
                {
                    chamDongMa(panel, bagFull);
                }
                else if (!GamePlayer.isPC && !GameCanvas.isPointerHoldIn(btnRedeem.x, btnRedeem.y, btnRedeem.w, btnRedeem.h))
                {
                    tfCode.isFocus = false;
                }
            }
            // The redeem button and the key shortcut both stop working while the bag is full, so
            // no request is sent then.
            if (!bagFull) btnRedeem.updateKey(null, 0);
            // The key slot checked depends on the platform; clearKeyPressed consumes it so that
            // one press redeems once.
            if (!bagFull && tfCode.isFocus && GameCanvas.keyPressed[GamePlayer.isPC ? 25 : 5])
            {
                GameCanvas.clearKeyPressed();
                doRedeemGiftCode(null);
            }
        }

        /// <summary>
        /// Maps the tap's Y to a row: rel = py + cmx - (listY + 4), idx = rel / 18. With listY 45,
        /// cmx 16 and py 100, rel is 67 and the row is 3. Nothing happens during a drag, so scroll
        /// gestures do not pick a code.
        /// </summary>
        private void chamDongMa(PanelType panel, bool bagFull)
        {
            if (scroll == null || scroll.pointerIsDowning) return;
            if (panel.codes == null || panel.codes.Length == 0) return;
            int rel = GameCanvas.py + scroll.cmx - (listY + 4);
            if (rel < 0) return;
            int idx = rel / CODE_ROW_H;
            if (idx >= panel.codes.Length) return;
            GameCanvas.clearAllPointerEvent();
            // A claimed code is rejected before the bag check, so its message takes priority.
            if (panel.codeUsed != null && panel.codeUsed[idx])
            {
                Toast.show("Mã " + panel.codes[idx] + " bạn đã nhận rồi", Toast.Kind.Error);
                return;
            }
            if (bagFull)
            {
                Toast.show("Hành trang đã đầy, dọn bớt đồ rồi nhập mã nhé", Toast.Kind.Error);
                return;
            }
            // Copies the code into the field and refocuses it only on PC, where typing goes
            // straight to the field.
            tfCode.setText(panel.codes[idx]);
            tfCode.isFocus = GamePlayer.isPC;
            SoundMn.gI().panelClick();
        }

        /// <summary>
        /// Marks every matching code, compared without case, in every gift-code tab as claimed,
        /// then clears the field whether or not anything matched.
        /// </summary>
        public void markGiftCodeUsed(string code)
        {
            if (panels == null) return;
            foreach (PanelType pt in panels)
            {
                if (pt.type == (int)LuckyType.LUCKY_GIFTCODE && pt.codes != null)
                {
                    for (int i = 0; i < pt.codes.Length; i++)
                    {
                        if (string.Equals(pt.codes[i], code, StringComparison.OrdinalIgnoreCase))
                        {
                            pt.codeUsed[i] = true;
                        }
                    }
                }
            }
            tfCode?.setText(string.Empty);
        }

        /// <summary>
        /// Checks in order: full bag, then an empty code after trimming; only then is the trimmed
        /// code sent. The object parameter exists to fit the button callback and is not used.
        /// </summary>
        private void doRedeemGiftCode(object o)
        {
            if (emptyBagSlots() == 0)
            {
                Toast.show("Hành trang đã đầy, dọn bớt đồ rồi nhập mã nhé", Toast.Kind.Error);
                return;
            }
            // Null-propagation turns a missing field or text into an empty string, which is
            // rejected by the check below.
            string code = tfCode?.getText()?.Trim() ?? string.Empty;
            if (code.Length == 0)
            {
                Toast.show("Bạn chưa nhập mã quà tặng", Toast.Kind.Error);
                return;
            }
            GameCanvas.clearAllPointerEvent();
            Service.gI().SendLuckyGiftCode(code);
        }

        /// <summary>
        /// Builds only the border of a cols x rows grid, in clockwise order, so positions in the
        /// returned vector follow the ring and spin results index along it. The box count is 2 *
        /// cols + 2 * (rows - 2); for 7x5 that is 20.
        /// </summary>
        private MyVector buildLoop(int startX, int startY, int cellW, int cellH, int cols, int rows, int spacingX, int spacingY, Item[] items)
        {
            MyVector boxes = new MyVector();
            int stepX = cellW + spacingX;
            int stepY = cellH + spacingY;
            int itemIndex = 0;
            gridX = startX; gridY = startY;
            gridW = cols * cellW + (cols - 1) * spacingX;
            gridH = rows * cellH + (rows - 1) * spacingY;
            // Clockwise: top → right → bottom → left
            for (int c = 0; c < cols; c++)
                boxes.addElement(new ItemBox(startX + c * stepX, startY, cellW, cellH, items[itemIndex++], false, null, boxImg, boxImgF));
            // The right column skips its corner cells, since the top and bottom rows already
            // placed them.
            for (int r = 1; r < rows - 1; r++)
                boxes.addElement(new ItemBox(startX + (cols - 1) * stepX, startY + r * stepY, cellW, cellH, items[itemIndex++], false, null, boxImg, boxImgF));
            // The bottom row runs right to left, including both corners.
            for (int c = cols - 1; c >= 0; c--)
                boxes.addElement(new ItemBox(startX + c * stepX, startY + (rows - 1) * stepY, cellW, cellH, items[itemIndex++], false, null, boxImg, boxImgF));
            // The left column goes upward and ends just below the top-left corner, closing the
            // ring.
            for (int r = rows - 2; r >= 1; r--)
                boxes.addElement(new ItemBox(startX, startY + r * stepY, cellW, cellH, items[itemIndex++], false, null, boxImg, boxImgF));
            return boxes;
        }

        /// <summary>
        /// Lays items out in row-major order; the row count rounds up, so 35 items in 7 columns
        /// make 5 rows and 36 make 6. With 42 items and 34 px cells, gridH is 6 * 34 + 5 * 3 = 219.
        /// </summary>
        private MyVector buildGrid(int startX, int startY, int cellW, int cellH, int cols, int spacingX, int spacingY, Item[] items, bool isBox = true)
        {
            MyVector boxes = new MyVector();
            int stepX = cellW + spacingX;
            int stepY = cellH + spacingY;
            int rows = (items.Length + cols - 1) / cols;
            gridX = startX; gridY = startY;
            gridW = cols * cellW + (cols - 1) * spacingX;
            gridH = rows * cellH + (rows - 1) * spacingY;
            for (int i = 0; i < items.Length; i++)
            {
                int col = i % cols;
                int row = i / cols;
                int x = startX + col * stepX;
                int y = startY + row * stepY;
                boxes.addElement(new ItemBox(x, y, cellW, cellH, items[i], isBox, doClickBox, boxImg, boxImgF));
            }
            return boxes;
        }

        /// <summary>
        /// The card image's size sets the step between cards. Caption by action: 0 is claimable, 1
        /// is claimed, and any other value keeps the waiting caption. The button is marked active
        /// whenever action is not 0, and it takes the dark font as its held font or as its normal
        /// font to match.
        /// </summary>
        private MyVector buildGridCard(int startX, int startY, int cols, int spacingX, int spacingY, CardData[] cards)
        {
            MyVector boxes = new MyVector();

            int stepX = ManagerUI.card01.getWidth() + spacingX;
            int stepY = ManagerUI.card01.getHeight() + spacingY;

            for (int i = 0; i < cards.Length; i++)
            {
                int col = i % cols;
                int row = i / cols;
                int x = startX + col * stepX;
                int y = startY + row * stepY;

                string caption = "Chờ";
                switch (cards[i].action)
                {
                    case 0:
                        caption = "Nhận ngay";
                        break;
                    case 1:
                        caption = "Đã nhận";
                        break;
                    default:
                        break;
                }
                ButtonCustom button = new ButtonCustom(34, 34, doClickCard, caption, ManagerUI.btnPlay, ManagerUI.btnPlayF);
                button.setActive(cards[i].action != 0);
                if (cards[i].action == 0) button.fontHold = mFont.tahoma_7b_dark;
                else button.font = mFont.tahoma_7b_dark;

                // One 25 px box per reward item on the card.
                ItemBox[] boxesOnCard = new ItemBox[cards[i].items.Length];
                for (int j = 0; j < boxesOnCard.Length; j++)
                {
                    boxesOnCard[j] = new ItemBox(startX + i * stepX, startY, 25, 25, cards[i].items[j], false, null, ManagerUI.btnBox25, ManagerUI.btnBox25F);
                }
                boxes.addElement(new Card(cards[i].caption, x, y, ManagerUI.card01, button, boxesOnCard, null));
            }

            // The scroll area starts 6 px before the first card; its width is three quarters of W
            // minus 25 and its height is H minus 45.
            int sx = startX - 6;
            int sy = startY - 6;
            int sW = W / 4 * 3 - 25;
            int sH = H - 45;
            // Columns per row are estimated from the scroll width, never below 1, and rows round
            // up. With 30 cards and 3 per row that is 10 rows. The last row needs no scroll, so
            // the range is 9 * stepY.
            int colsPerRow = Math.Max(1, (sW + 20) / stepX);
            int totalRows = (int)Math.Ceiling((float)cards.Length / colsPerRow);
            int maxScroll = Math.Max(totalRows - 1, 0) * stepY;
            scroll = new ScrollNew(sx, sy, sW, sH, stepY, 0, maxScroll, true);

            return boxes;
        }
    }
}
