/*
 * Builds the COM array wrappers directly, with no server, and checks the read and fill rules the
 * host relies on: reading past the end gives nulls and default values instead of throwing.
 */
using EWS.EWS;
using Xunit;

namespace EWS.Tests
{
    /// <summary>
    /// The COM arrays that the host reads and fills.
    /// </summary>
    public class ComArrayTests
    {
        [Fact]
        public void AttendeeArrayIsFilledByTheHostAndReadBack()
        {
            // A new attendee array starts empty, and the host sizes it through Length before it
            // calls Set.
            _AttendeeTypePropsArray attendees = new AttendeeTypePropsArray();
            Assert.Equal(0, attendees.Length);

            attendees.Length = 2;
            // An empty display name is read back as the address.
            attendees.Set(0, "", "a@example.test");
            attendees.Set(1, "Bea", "b@example.test");

            string name, address;
            ResponseTypeType response;
            attendees.Get(0, out name, out address, out response);
            Assert.Equal("a@example.test", name);
            Assert.Equal("a@example.test", address);
            // Entries filled by the host have no response, so Get reports Unknown.
            Assert.Equal(ResponseTypeType.Unknown, response);
            attendees.Get(1, out name, out address, out response);
            Assert.Equal("Bea", name);

            // Index 2 is past the length of 2: the outs are null and Unknown, and no exception is
            // thrown.
            attendees.Get(2, out name, out address, out response);
            Assert.Null(name);
            Assert.Null(address);
            Assert.Equal(ResponseTypeType.Unknown, response);
        }

        [Fact]
        public void AttendeeResponseIsUnknownUntilSpecified()
        {
            // ResponseType is set but ResponseTypeSpecified is not, and Get follows the Specified
            // flag.
            AttendeeType accepted = new AttendeeType(new EmailAddressType());
            accepted.ResponseType = ResponseTypeType.Accept;
            AttendeeTypePropsArray attendees = new AttendeeTypePropsArray(new AttendeeType[] { accepted });

            string name, address;
            ResponseTypeType response;
            attendees.Get(0, out name, out address, out response);
            Assert.Equal(ResponseTypeType.Unknown, response);

            accepted.ResponseTypeSpecified = true;
            attendees.Get(0, out name, out address, out response);
            Assert.Equal(ResponseTypeType.Accept, response);
        }

        [Fact]
        public void EmailAddressArrayWithoutAddressesIsEmpty()
        {
            _EmailAddressTypePropsArray empty = new EmailAddressTypePropsArray();
            // Here Length is a method, not the property used on the attendee array.
            Assert.Equal(0, empty.Length());
            Assert.Null(empty.Get(0));

            EmailAddressType address = new EmailAddressType();
            _EmailAddressTypePropsArray one = new EmailAddressTypePropsArray(new EmailAddressType[] { address });
            Assert.Equal(1, one.Length());
            // The array hands back the very object it was given, not a copy.
            Assert.Same(address, one.Get(0));
        }

        [Fact]
        public void SyncItemArraysGiveNullsPastTheEnd()
        {
            // The constructor sizes items to one slot, which the test fills itself.
            InProgressItems inProgress = new InProgressItems(1);
            inProgress.items[0] = new InProgressItem();
            inProgress.items[0].entryId = new byte[] { 1 };
            inProgress.items[0].sourceKey = new byte[] { 2 };
            byte[] entryId, sourceKey;
            inProgress.Get(0, out entryId, out sourceKey);
            Assert.Equal(new byte[] { 1 }, entryId);
            Assert.Equal(new byte[] { 2 }, sourceKey);
            // Index 1 is past the one slot, so both byte arrays come back null.
            inProgress.Get(1, out entryId, out sourceKey);
            Assert.Null(entryId);
            Assert.Null(sourceKey);

            InactiveCalSyncItems inactive = new InactiveCalSyncItems(1);
            inactive.items[0] = new InactiveCalSyncItem(new byte[] { 3 });
            inactive.Get(0, out sourceKey);
            Assert.Equal(new byte[] { 3 }, sourceKey);
            inactive.Get(1, out sourceKey);
            Assert.Null(sourceKey);
        }
    }
}
