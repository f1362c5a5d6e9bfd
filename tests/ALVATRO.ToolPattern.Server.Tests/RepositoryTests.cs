/*
 * MemoryRepository builds a repository on RepositoryBase over a list, raising RepositoryChanging
 * before and RepositoryChanged after each Add and Delete through the base class. The test checks
 * the order of those events and the selection by a specification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern.Data;
using ALVATRO.ToolPattern.Data.Specification;
using Xunit;

namespace ALVATRO.ToolPattern.Server.Tests
{
    public class RepositoryTests
    {
        public class Part : IEntity<int>
        {
            public int Id { get; set; }

            public string Name { get; set; }
        }

        /// <summary>A repository over an in-memory set, built on the repository base as 047 and 061 build theirs.</summary>
        private class MemoryRepository : RepositoryBase<Part, int>
        {
            private readonly List<Part> set = new List<Part>();

            public override IEnumerable<Part> GetAll(FilterType filterType = FilterType.FilterCommitted)
            {
                // Returns a new list, so later changes to the set do not alter a result already
                // handed out.
                return this.set.ToList();
            }

            public override IEnumerable<Part> GetBySpecification(Specification<Part> specification, FilterType filterType = FilterType.FilterCommitted)
            {
                // The specification's expression is compiled on each call and applied to the list.
                return this.set.Where(specification.Predicate.Compile()).ToList();
            }

            public override Part GetById(int id)
            {
                // Null when no part has the id; SingleOrDefault throws if two parts share it.
                return this.set.SingleOrDefault(x => x.Id == id);
            }

            public override Part Add(Part entity)
            {
                this.OnRepositoryChanging(RepositoryChangeType.Add, entity);
                this.set.Add(entity);
                this.OnRepositoryChanged(RepositoryChangeType.Add, entity);
                return entity;
            }

            public override void Update(Part entity)
            {
                throw ExceptionBuilder.NotSupported();
            }

            public override void Delete(Part entity)
            {
                this.OnRepositoryChanging(RepositoryChangeType.Delete, entity);
                // Part does not override Equals, so Remove matches by reference.
                this.set.Remove(entity);
                this.OnRepositoryChanged(RepositoryChangeType.Delete, entity);
            }
        }

        [Fact]
        public void RepositoryReportsChangesAndSelectsBySpecification()
        {
            IRepository<Part, int> repository = new MemoryRepository();
            var changes = new List<string>();
            // The handlers cast e.Entity to Part to read its name.
            repository.RepositoryChanging += (s, e) => changes.Add("changing " + e.ChangeType + " " + ((Part)e.Entity).Name);
            repository.RepositoryChanged += (s, e) => changes.Add("changed " + e.ChangeType + " " + ((Part)e.Entity).Name);

            var relay = repository.Add(new Part { Id = 1, Name = "relay" });
            repository.Add(new Part { Id = 2, Name = "fuse" });
            repository.Delete(relay);

            var found = repository.GetBySpecification(new Specification<Part>(x => x.Name.StartsWith("f")));

            // Each Add or Delete gives a changing entry and then a changed entry, in call order.
            Assert.Equal(new[] { "changing Add relay", "changed Add relay", "changing Add fuse", "changed Add fuse", "changing Delete relay", "changed Delete relay" }, changes);
            Assert.Equal(2, Assert.Single(found).Id);
            // The deleted part with Id 1 is no longer found.
            Assert.Null(repository.GetById(1));
        }
    }
}
