using System;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    /// <summary>
    /// This is a test class that can be used to demonstrate how to setup a class to load to the type selector
    /// </summary>
    public class TestItem
    {
        
        // Make these strongly typed
        public int? Cat { get; set; }
        public bool? Bat { get; set; }
        public DateTime? Date { get; set; }
        
        // nonnillable types of standard types can also be set
        public byte Byte { get; set; }
        public uint UnsignedInt { get; set; }

        // Generic Lists types can also be used
        public List<string> Strings { get; set; }

        public string[] ArrayStrings {get;set;}

        public Stack<string> StackString { get; set; }

        /// <summary>
        /// The element type here is ServerType rather than string, which shows that generic
        /// collections of other types can be used.
        /// </summary>
        public Stack<ServerType> StackOhCrap { get; set; }
        public Queue<ServerType> QueueOhCrap { get; set; }


        /// <summary>
        /// Nullable members start null and collections start empty, except StackString, which is
        /// left null.
        /// </summary>
        public TestItem()
        {
            Cat = null; Bat = null; Date = null;
            // UnsignedInt starts at 5 and Byte at 0.
            Byte = 0; UnsignedInt = 5;
            Strings = new List<string>();
            ArrayStrings = new string[] { };
            StackOhCrap = new Stack<ServerType>();
            QueueOhCrap = new Queue<ServerType>();
        }
    }

    class test2
    {
        public test2()
        {
        }
    }

}    
