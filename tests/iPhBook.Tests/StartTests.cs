using Xunit;

namespace iPhBook.Tests
{
    public class StartTests
    {
        const string Contacts = "FirstName=Carol\nLastName=Clark\nCategories=Work\n\nFirstName=alice\nLastName=Adams\nCategories=Friends, Work\n\nFirstName=Bob\nLastName=Brown\n";

        [Fact]
        public void StartShowsTheContactListAndTheGroups()
        {
            Form1 form = App.Start(Contacts);
            Assert.Equal(1, App.Get<int>(form, "ListNo"));
            Assert.Equal(new[] { "a: alice Adams", "B: Bob Brown", "C: Carol Clark" }, App.Rows(form, 1));
            Assert.Equal(new[] { "All Contacts", "Friends", "Work" }, App.Rows(form, 0));
            form.Close();
        }
    }
}
