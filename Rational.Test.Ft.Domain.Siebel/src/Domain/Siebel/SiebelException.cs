/*
 * Declares the Siebel domain's exception types, each of which only passes its message to a base
 * constructor. Most derive from RationalTestException. SiebelSubitemNotFoundException and
 * SiebelActionRetryException derive from SubitemNotFoundException, so handlers for that base type
 * catch both.
 */
using System;

using Rational.Test.Ft;

namespace Rational.Test.Ft.Domain.Siebel
{
  public class SiebelException : RationalTestException
  {
    public SiebelException(String message) :base(message){}
  }

  /// <summary>
  /// The only type here that also implements IAutomaticRetry, so code that checks for that
  /// interface treats it differently from the others.
  /// </summary>
  public class SiebelRetryException : RationalTestException, IAutomaticRetry
  {
    public SiebelRetryException(String message) :base(message){}
  }

  public class SiebelInvalidMethodException : RationalTestException
  {
    public SiebelInvalidMethodException (String message) :base(message){}
  }

  public class SiebelMethodExecutionFailureException : RationalTestException
  {
    public SiebelMethodExecutionFailureException(String message) :base(message){}
  }


  public class SiebelApplicationBusyException : RationalTestException
  {
    public SiebelApplicationBusyException(String message) :base(message){}
  }

  public class SiebelInvalidArgumentsException : RationalTestException
  {
    public SiebelInvalidArgumentsException(String message) :base(message){}
  }
 
  public class SiebelItemNotFoundException : RationalTestException
  {
    public SiebelItemNotFoundException(String message) :base(message){}
  }


  public class SiebelSubitemNotFoundException : SubitemNotFoundException
  {
    public SiebelSubitemNotFoundException(String message) :base(message){}
  }
  
   
  /// <summary>
  /// Derives from SubitemNotFoundException like SiebelSubitemNotFoundException, so the same
  /// handlers catch both.
  /// </summary>
  public class SiebelActionRetryException : SubitemNotFoundException
  {
    public SiebelActionRetryException(String message) :base(message){}
  }


  public class SiebelInvalidODSException : RationalTestException
  {
    public SiebelInvalidODSException(String message) :base(message){}
  }
}
