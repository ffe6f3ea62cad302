/*
 * Four enums of annotation arguments. The three [Flags] enums define single bits plus named
 * combinations of those bits.
 */
using System;

namespace Component.Wellbeing.Annotations
{
    public enum AssertionConditionType
    {
        IS_TRUE = 0, 
        IS_FALSE = 1,
        IS_NULL = 2, 
        IS_NOT_NULL = 3,
    }

    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// UpdatedContent is 6, which is ModifyExistingContent (2) plus bit 4, so a check for the
        /// ModifyExistingContent bit also matches it.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 7 (1|2|4), which leaves out the bit 8 case.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members
    }
}
