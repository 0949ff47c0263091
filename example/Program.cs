/*
 * Loads the data model at the path in args[0] into a kernel and builds the HMI visibility tree and
 * the MyMenu tree through the personalisation manager. It then calls InitMyMenuParamList and
 * prints the visibility tree, indented by depth with hidden and shared markers. Last it prints
 * each MyMenu entry with its position. The exit code is 1 when either tree cannot be built.
 */
using System;
using ArchitectureLayer.Architecture;
using Nano3Personalisation;

namespace Example
{
    /// <summary>
    /// A console host: loads the data model into the kernel, builds the HMI trees and prints them.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            PersonalisationHMIDataManager Manager = new PersonalisationHMIDataManager(new Kernel(args[0]));

            HMINode RootVisibility = Manager.Build();
            // The || short-circuits, so BuildMyMenu runs only when Build gave a root. Both trees
            // exist before InitMyMenuParamList and GetMyMenuList are called.
            if ((RootVisibility == null) || (Manager.BuildMyMenu() == null))
            {
                Console.WriteLine("{0}: the data model has no HMI configuration tree or no MyMenu group", args[0]);
                return 1;
            }
            Manager.InitMyMenuParamList();

            Console.WriteLine("Visibility tree:");
            PrintNode(RootVisibility, 0);

            Console.WriteLine("MyMenu:");
            foreach (HMIData Data in Manager.GetMyMenuList())
            {
                // Prints the position, then the code and the rank, e.g. "0: P02 (21)".
                Console.WriteLine("  {0}: {1}", Data.GetMyMenuPos(), HMIData.BuildMyMenuText(Data));
            }
            return 0;
        }

        /// <summary>
        /// Prints depth-first in child order, two spaces per level, so a node at depth 2 starts
        /// with four spaces.
        /// </summary>
        private static void PrintNode(HMINode Node, int iDepth)
        {
            Console.WriteLine("{0}{1}{2}{3}", new string(' ', 2 * iDepth), Node.Text,
                              Node.ParamStatusPty.IsHidden() ? " [hidden]" : "", Node.IsShared() ? " [shared]" : "");
            foreach (HMINode Child in Node.Nodes)
            {
                PrintNode(Child, iDepth + 1);
            }
        }
    }
}
