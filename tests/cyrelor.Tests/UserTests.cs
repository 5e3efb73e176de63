/*
 * Integration tests for the admin user endpoints. They also read the outgoing verification mail
 * captured by the factory's test SMTP server. Each user gets a unique random email, so mail
 * lookups and searches see only that test's users. The tests cover creation and verification
 * mails, resending, updates, active status, filtered and paged listing, lookups by id and role,
 * deletes, and the 400 and 404 answers for conflicts, unknown ids and bad input.
 */
using System.Net;
using System.Net.Http.Json;
using cyrelor.Application.Requests.InviteUser;
using cyrelor.Application.Requests.User;
using cyrelor.Application.Responses;
using cyrelor.Application.Responses.User;
using cyrelor.Infrastructure.Data.Context;
using cyrelor.Shared.Extensions;
using Microsoft.Extensions.DependencyInjection;

namespace cyrelor.Tests
{
    public class UserTests : ApiTest
    {
        private const string Route = "/api/AdminUser";
        private static readonly Guid AgentRoleId = DatabaseContext.AgentRoleId;

        public UserTests(ApiFactory factory)
            : base(factory)
        {
        }

        /// <summary>
        /// The random hex email keeps every created user unique. The role is always agent, so
        /// lookups by the agent role find users made this way.
        /// </summary>
        private static CreateUserRequest NewUser(string firstName = "Ann", string lastName = "Lee")
            => new() { FirstName = firstName, LastName = lastName, Email = $"{Guid.NewGuid():N}@example.com", PhoneNumber = "555-0101", RoleId = AgentRoleId };

        private Task<UserResponse> Create(CreateUserRequest request) => Post<UserResponse>($"{Route}/CreatUser", request);

        /// <summary>
        /// The verification mails that reached the SMTP server for this address, as their decoded bodies.
        /// </summary>
        private List<string> MailsTo(string email)
            => Factory.Smtp.ReceivedEmail
                .Where(x => x.ToAddresses.Any(to => to.Address == email))
                .Select(x => x.MessageParts[0].BodyData)
                .ToList();

        [Fact]
        public async Task CreateStoresActiveUnverifiedUserAndMailsVerificationLink()
        {
            var request = NewUser();

            var user = await Create(request);

            Assert.Equal((request.Email, "Agent", true, false), (user.Email, user.RoleName, user.IsActive, user.IsEmailVerified));
            var mail = Assert.Single(MailsTo(request.Email));
            Assert.Contains("http://localhost:3000/verify-email?token=", mail);
            // The mail must carry the verify link and the address in escaped form, which the test
            // builds with Uri.EscapeDataString for comparison.
            Assert.Contains($"email={Uri.EscapeDataString(request.Email)}", mail);
        }

        [Fact]
        public async Task ResendMailsAFreshTokenUnlessUnknownOrVerified()
        {
            var request = NewUser();
            var user = await Create(request);

            await Post<object>($"{Route}/resend-verification-email", new ResendVerificationEmailRequest { Email = request.Email });

            var mails = MailsTo(request.Email);
            Assert.Equal(2, mails.Count);
            // Two mails with different bodies show that the resend issued a new token instead of
            // repeating the first one.
            Assert.NotEqual(mails[0], mails[1]);
            await Post<object>($"{Route}/resend-verification-email", new ResendVerificationEmailRequest { Email = "nobody@example.com" }, HttpStatusCode.NotFound);
            // The user is marked verified straight in the database through a scoped context.
            // Saving before the scope ends makes the change visible to the resend request that
            // follows, which must then answer 400.
            using (var scope = Factory.Services.CreateScope())
            {
                var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
                context.Users.Single(x => x.Id == user.Id).IsEmailVerified = true;
                await context.SaveChangesAsync();
            }

            await Post<object>($"{Route}/resend-verification-email", new ResendVerificationEmailRequest { Email = request.Email }, HttpStatusCode.BadRequest);
        }

        [Fact]
        public async Task UpdateChangesUser()
        {
            var user = await Create(NewUser());
            var email = $"{Guid.NewGuid():N}@example.com";

            var updated = await Put<UserResponse>(Route, new UpdateUserRequest { Id = user.Id, FirstName = "Bo", LastName = "Stone", Email = email, RoleId = DatabaseContext.ManagerRoleId });

            // The update request sets no phone number, and the test expects the stored number to
            // become null instead of keeping the one given at creation.
            Assert.Equal(("Bo", "Stone", email, null, "Manager"), (updated.FirstName, updated.LastName, updated.Email, updated.PhoneNumber, updated.RoleName));
        }

        [Fact]
        public async Task UpdateUserStatusSetsActiveFlagAndDropDownKeepsOnlyActiveUsers()
        {
            var active = await Create(NewUser("Active", "One"));
            var inactive = await Create(NewUser("Inactive", "One"));

            // The status is passed in the query string with no body, and the response is the
            // updated user.
            var updated = await Put<UserResponse>($"{Route}/UpdateUserStatus?isActive=false&userId={inactive.Id}", null);

            Assert.False(updated.IsActive);
            var dropDown = await Get<List<DropDownResponse>>($"{Route}/ddl-GetAllUsers");
            Assert.Contains(dropDown, x => x.Id == active.Id && x.Name == "Active One");
            Assert.DoesNotContain(dropDown, x => x.Id == inactive.Id);
        }

        [Fact]
        public async Task GetAllUsersFiltersOrdersAndCounts()
        {
            var tag = Guid.NewGuid().ToString("N")[..8];
            var carl = await Create(NewUser("Carl", tag));
            var anna = await Create(NewUser("Anna", tag));
            var bert = await Create(NewUser("Bert", tag));
            await Create(NewUser("Dora", tag));
            await Put<UserResponse>($"{Route}/UpdateUserStatus?isActive=false&userId={bert.Id}", null);

            // The random tag, used as every user's last name, limits the search to these four
            // users. Bert is switched off, so the active filter leaves Anna, Carl and Dora for a
            // total of 3. Sorted by first name ascending with a page size of 2, the first page
            // holds Anna and Carl.
            var byName = await Get<PagedResponse<UserResponse>>($"{Route}/GetAllUsers?searchOptions.searchText={tag}&searchOptions.isActive=true&orderBy=FirstName&orderByDesc=false&pageSize=2");
            // With no active filter all four users count. With orderByDesc left out, the test
            // expects a descending sort: Dora, Carl, Bert, Anna. Page 2 with a size of 3 then
            // holds Anna alone.
            var descending = await Get<PagedResponse<UserResponse>>($"{Route}/GetAllUsers?searchOptions.searchText={tag}&orderBy=FirstName&pageNumber=2&pageSize=3");
            var byEmailAndRole = await Get<PagedResponse<UserResponse>>($"{Route}/GetAllUsers?searchOptions.searchText={carl.Email}&searchOptions.roleId={AgentRoleId}");
            var otherRole = await Get<PagedResponse<UserResponse>>($"{Route}/GetAllUsers?searchOptions.searchText={tag}&searchOptions.roleId={DatabaseContext.ManagerRoleId}");

            Assert.Equal(3, byName.TotalCount);
            Assert.Equal(new[] { anna.Id, carl.Id }, byName.Items.Select(x => x.Id));
            Assert.Equal(4, descending.TotalCount);
            Assert.Equal(anna.Id, Assert.Single(descending.Items).Id);
            Assert.Equal(carl.Id, Assert.Single(byEmailAndRole.Items).Id);
            // Combining the search with the manager role finds none of the tagged users, since all
            // were created as agents.
            Assert.Equal(0, otherRole.TotalCount);
        }

        [Fact]
        public async Task GetUserByIdAndByRoleId()
        {
            var user = await Create(NewUser());

            Assert.Equal(user.Email, (await Get<UserResponse>($"{Route}/GetUserById?id={user.Id}")).Email);
            var ofRole = await Get<List<UserResponse>>($"{Route}/GetUserByRoleId?id={AgentRoleId}");
            Assert.Contains(ofRole, x => x.Id == user.Id);
            Assert.All(ofRole, x => Assert.Equal(AgentRoleId, x.RoleId));
        }

        [Fact]
        public async Task DeletedUserShowsInNoLookupAndFreesItsEmail()
        {
            var request = NewUser();
            var user = await Create(request);

            await Delete<object>($"{Route}?id={user.Id}");

            await Get<UserResponse>($"{Route}/GetUserById?id={user.Id}", HttpStatusCode.NotFound);
            Assert.DoesNotContain(await Get<List<UserResponse>>($"{Route}/GetUserByRoleId?id={AgentRoleId}"), x => x.Id == user.Id);
            // Creating a user again with the deleted user's email must succeed, so a deleted user
            // no longer blocks its address.
            await Create(request);
        }

        [Fact]
        public async Task EmailInUseAnswers400AndUnknownRoleOrUser404()
        {
            var first = await Create(NewUser());
            var second = await Create(NewUser());
            var unknown = Guid.NewGuid();

            // The email is sent in upper case and is still refused, so the check for an email
            // already in use ignores case.
            await Post<UserResponse>($"{Route}/CreatUser", new CreateUserRequest { FirstName = "A", LastName = "B", Email = first.Email.ToUpper(), RoleId = AgentRoleId }, HttpStatusCode.BadRequest);
            await Post<UserResponse>($"{Route}/CreatUser", new CreateUserRequest { FirstName = "A", LastName = "B", Email = "new@example.com", RoleId = unknown }, HttpStatusCode.NotFound);
            await Put<UserResponse>(Route, new UpdateUserRequest { Id = second.Id, FirstName = "A", LastName = "B", Email = first.Email, RoleId = AgentRoleId }, HttpStatusCode.BadRequest);
            await Put<UserResponse>(Route, new UpdateUserRequest { Id = unknown, FirstName = "A", LastName = "B", Email = "x@example.com", RoleId = AgentRoleId }, HttpStatusCode.NotFound);
            await Put<UserResponse>($"{Route}/UpdateUserStatus?isActive=true&userId={unknown}", null, HttpStatusCode.NotFound);
            await Get<object>($"{Route}/GetUserByRoleId?id={unknown}", HttpStatusCode.NotFound);
            await Delete<object>($"{Route}?id={unknown}", HttpStatusCode.NotFound);
        }

        [Theory]
        [InlineData("", "Lee", "a@example.com")]
        [InlineData("Ann", "Lee", "not-an-email")]
        [InlineData("Ann", "Lee", "")]
        public async Task EmptyNameOrMalformedEmailAnswers400(string firstName, string lastName, string email)
        {
            // The raw admin client is used so that the test can read the 400 status for each blank
            // name, malformed email or empty email case.
            var response = await Admin.PostAsJsonAsync($"{Route}/CreatUser", new CreateUserRequest { FirstName = firstName, LastName = lastName, Email = email, RoleId = AgentRoleId });

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }
    }
}
