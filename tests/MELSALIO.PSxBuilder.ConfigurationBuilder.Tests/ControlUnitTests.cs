/*
 * One test follows a control unit through the shared builder. NewProject first announces a fresh
 * plant, which the builder takes as CurrentPlant and to which CreateControlUnit adds. Each step is
 * checked against GetControlUnits, and because the plant is fresh, units left by other tests stay
 * out of the counts.
 */
using System.Linq;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.Plant;
using Xunit;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Tests
{
    [Collection("Builder")]
    public class ControlUnitTests
    {
        private readonly BuilderFixture _fixture;

        public ControlUnitTests(BuilderFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ControlUnitIsCreatedRenamedCopiedAndRemoved()
        {
            ConfigurationBuilder builder = _fixture.Builder;
            IPlant plant = _fixture.NewProject();

            IControlUnit created = builder.CreateControlUnit();
            Assert.Same(plant, builder.CurrentPlant);
            Assert.Equal(new[] { created }, builder.GetControlUnits());

            Assert.True(builder.RenameControlUnit(created, "Line 1"));
            Assert.Equal("Line 1", created.Name);

            // The builder's CopyControlUnit then applies the modifications behind the navigation popup (WPF); the
            // copy itself is the control-unit model's, added to the plant as the builder does.
            IControlUnit copy = new ControlUnitModel().Copy(plant.GenerateUniqueName(), created);
            builder.AddControlUnit(copy);
            Assert.NotSame(created, copy);
            Assert.NotEqual("Line 1", copy.Name);
            Assert.Equal(2, builder.GetControlUnits().Count());

            builder.RemoveControlUnit(created);
            Assert.Equal(new[] { copy }, builder.GetControlUnits());
        }
    }
}
