/*
 * Works on address groups: edits, clones or selects one by id, each returning the group's address
 * book items. SelectGroup also has a form without an id.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface ISelectAddressGroup
    {
        List<AddressBookItem> EditGroup(int id);

        List<AddressBookItem> CloneGroup(int id);

        List<AddressBookItem> SelectGroup();

        List<AddressBookItem> SelectGroup(int id);
    }
}
