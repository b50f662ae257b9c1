/*
 * Tests the acquire display manager singleton. A display set for a target must be found again, and
 * the manager's live-view visibility must follow that display's Visible property. After a target's
 * displays are removed, the target must give nothing. The private Display class implements both
 * display interfaces, so one object can stand for the acquire display and the image display.
 */
using System;
using VelleVan.Acquire;
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVan
{
    public class AcquireDisplayManagerTests
    {
        /// <summary>
        /// The setter raises VisibleChanged on every set, even when the value stays the same, so
        /// the property and the event always agree, whichever one the manager watches.
        /// </summary>
        private sealed class Display : SiIAPIAcquireDisplay, SiIAPIImageDisplay
        {
            private bool m_bVisible;

            public bool Visible
            {
                get { return m_bVisible; }
                set { m_bVisible = value; VisibleChanged?.Invoke(this, EventArgs.Empty); }
            }

            public event EventHandler VisibleChanged;
        }

        [Fact]
        public void ADisplaySetForATargetIsFoundAndItsLiveViewVisibilityFollowed()
        {
            SiCAPIAcquireDisplayManager manager = SiCAPIAcquireDisplayManager.Instance;
            // Targets are made from plain numbers: 3 here and 4 in the other test. The two tests
            // share the singleton, so each works on its own target.
            SiEDisplayTarget target = (SiEDisplayTarget)3;
            Display display = new Display();

            // The same object is passed as the acquire display and the image display, so
            // GetImageDisplay at the end checks the image side of this same registration.
            manager.SetDisplays(target, display, display, true);
            SiIAPIAcquireDisplay found = manager.GetAcquireDisplay(target);
            display.Visible = true;
            bool visibleWhileShown = manager.IsAnyLiveViewVisible;
            display.Visible = false;
            bool visibleWhenHidden = manager.IsAnyLiveViewVisible;
            bool removed = manager.RemoveDisplays(target);

            Assert.Same(display, found);
            Assert.True(visibleWhileShown);
            Assert.False(visibleWhenHidden);
            Assert.True(removed);
            Assert.Null(manager.GetImageDisplay(target));
        }

        [Fact]
        public void GetDisplaysHandsBackTheDisplaysSetForATarget()
        {
            SiCAPIAcquireDisplayManager manager = SiCAPIAcquireDisplayManager.Instance;
            SiEDisplayTarget target = (SiEDisplayTarget)4;
            Display acquire = new Display();
            Display image = new Display();
            manager.SetDisplays(target, acquire, image, false);

            bool found = manager.GetDisplays(target, out SiIAPIAcquireDisplay acquireFound, out SiIAPIImageDisplay imageFound);
            manager.RemoveDisplays(target);
            // The image display found after removal is discarded; only the returned bool and the
            // acquire display are checked, and the acquire display must come back null.
            bool foundAfterRemove = manager.GetDisplays(target, out SiIAPIAcquireDisplay acquireAfterRemove, out _);

            Assert.True(found);
            Assert.Same(acquire, acquireFound);
            Assert.Same(image, imageFound);
            Assert.False(foundAfterRemove);
            Assert.Null(acquireAfterRemove);
        }
    }
}
