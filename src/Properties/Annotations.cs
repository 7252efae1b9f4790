/*
 * Declares flag enums and a member-less attribute that only marks methods. Each enum's values are
 * combinations of single bits.
 */
using System;

namespace Lorvalor.Platform.Setup.Properties {
  [Flags]
  public enum ImplicitUseKindFlags {
    /// <summary>
    /// Combines bits 1, 2 and 4, so its value is 7.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    Access = 1,
    Assign = 2,
    InstantiatedWithFixedConstructorSignature = 4,
    InstantiatedNoFixedConstructorSignature = 8,
  }

  [Flags]
  public enum ImplicitUseTargetFlags {
    Default = Itself,
    Itself = 1,
    Members = 2,
    /// <summary>
    /// Itself (1) plus Members (2) gives 3.
    /// </summary>
    WithMembers = Itself | Members
  }

  public enum AssertionConditionType {
    IS_TRUE = 0,
    IS_FALSE = 1,
    IS_NULL = 2,
    IS_NOT_NULL = 3,
  }

  [Flags]
  public enum CollectionAccessType {
    None = 0,
    Read = 1,
    ModifyExistingContent = 2,
    /// <summary>
    /// Six is bits 2 and 4, so it includes ModifyExistingContent.
    /// </summary>
    UpdatedContent = 6
  }

  /// <summary>
  /// Marks a method that raises PropertyChanged for the property named by its argument.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute {
  }
}
