/*
 * Checks that activating a licence with any key throws, whatever the exception type.
 */
using System;
using Xunit;

namespace Obretec.PDFOne.Extensions.MVC.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void ActivateLicenseRefusesAKey()
        {
            Assert.ThrowsAny<Exception>(() => PDFViewer.ActivateLicense("ANY-KEY-1234"));
        }
    }
}
