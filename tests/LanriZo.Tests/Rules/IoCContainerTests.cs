/*
 * Pins three rules of IoCContainer: the first binding for a type wins over later ones, a
 * constructor marked [Inject] is chosen over a parameterless one, and resolving a type never bound
 * throws InvalidOperationException.
 */
using System;
using LanriZo.Plumbing;
using Xunit;

namespace LanriZo.Tests.Rules
{
    [Collection("app")]
    public class IoCContainerTests
    {
        public interface IPart { }
        public class First : IPart { }
        public class Second : IPart { }

        public class Both
        {
            /// <summary>
            /// Used records which constructor ran.
            /// </summary>
            public readonly string Used = "parameterless";

            public Both() { }

            [Inject]
            public Both(First part) { Used = "inject"; }
        }

        [Fact]
        public void FirstBindingWins()
        {
            // Neither a later type binding nor a factory binding replaces First.
            var container = new IoCContainer().Bind<IPart, First>().Bind<IPart, Second>().Bind<IPart>(() => new Second());
            Assert.IsType<First>(container.Resolve<IPart>());
        }

        [Fact]
        public void InjectConstructorIsPreferred()
        {
            // First is bound too, so the [Inject] constructor's parameter can be resolved.
            var container = new IoCContainer().Bind<First>().Bind<Both>();
            Assert.Equal("inject", container.Resolve<Both>().Used);
        }

        [Fact]
        public void UnboundTypeThrows()
        {
            Assert.Throws<InvalidOperationException>(() => new IoCContainer().Resolve<First>());
        }
    }
}
