/*
 * Checks the version constant and the build date, and that the date's kind is UTC, since DateTime
 * equality ignores Kind.
 */
using System;
using TalviVel.UI.Shared.Build;
using Xunit;

namespace TalviVel.Tests
{
    public class BuildTests
    {
        [Fact]
        public void VersionAndBuildDateInUtc()
        {
            Assert.Equal("9.4.0.0", TalviVelApisVersion.Version);
            DateTime date = TalviVelApisVersion.BuildDate;
            Assert.Equal(DateTimeKind.Utc, date.Kind);
            Assert.Equal(new DateTime(2020, 1, 10, 15, 37, 49, DateTimeKind.Utc), date);
        }
    }
}
