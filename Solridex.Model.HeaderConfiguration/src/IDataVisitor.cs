namespace Solridex.Model.HeaderConfiguration
{
    /// <summary>
    /// Visits concrete IData implementations with the expectation of converting the IData into a return value of type T
    /// </summary>
    /// <typeparam name="T">The visitor's target return type</typeparam>
    public interface IDataVisitor<T>
    {
        /// <summary>
        /// Visit a TextData implementation
        /// </summary>
        /// <param name="textData">A TextData object</param>
        /// <returns></returns>
        T Visit(TextData textData);
        /// <summary>
        /// Visit an IntegerData implementation
        /// </summary>
        /// <param name="integerData">An IntegerData object</param>
        /// <returns></returns>
        T Visit(IntegerData integerData);
        /// <summary>
        /// Visit a DateData implementation
        /// </summary>
        /// <param name="dateData">A DateData object</param>
        /// <returns></returns>
        T Visit(DateData dateData);
        /// <summary>
        /// Visit a TimeData implementation
        /// </summary>
        /// <param name="timeData">A TimeData object</param>
        /// <returns></returns>
        T Visit(TimeData timeData);
        /// <summary>
        /// Visit a MomentData implementation
        /// </summary>
        /// <param name="momentData">A MomentData object</param>
        /// <returns></returns>
        T Visit(MomentData momentData);
        /// <summary>
        /// Visit a UriData implementation
        /// </summary>
        /// <param name="uriData">A UriData object</param>
        /// <returns></returns>
        T Visit(UriData uriData);
        /// <summary>
        /// Visit a NameData implementation
        /// </summary>
        /// <param name="nameData">A NameData object</param>
        /// <returns></returns>
        T Visit(NameData nameData);
    }

    /// <summary>
    /// Visits concrete IData implementations with the expectation of converting the IData into a return value of type TResult and having a state of type TState
    /// </summary>
    /// <typeparam name="TResult">The visitor's target return type</typeparam>
    /// <typeparam name="TState">The state the visitor will have at the time of use</typeparam>
    public interface IDataVisitor<TResult, TState>
    {
        /// <summary>
        /// Visit a TextData implementation
        /// </summary>
        /// <param name="textData">A TextData object</param>
        /// <param name="state">A state object</param>
        /// <returns></returns>
        TResult Visit(TextData textData, TState state);
        /// <summary>
        /// Visit an IntegerData implementation
        /// </summary>
        /// <param name="integerData">An IntegerData object</param>
        /// <param name="state">A state object</param>
        /// <returns></returns>
        TResult Visit(IntegerData integerData, TState state);
        /// <summary>
        /// Visit a DateData implementation
        /// </summary>
        /// <param name="dateData">A DateData object</param>
        /// <param name="state">A state object</param>
        /// <returns></returns>
        TResult Visit(DateData dateData, TState state);
        /// <summary>
        /// Visit a TimeData implementation
        /// </summary>
        /// <param name="timeData">A TimeData object</param>
        /// <param name="state">A state object</param>
        /// <returns></returns>
        TResult Visit(TimeData timeData, TState state);
        /// <summary>
        /// Visit a MomentData implementation
        /// </summary>
        /// <param name="momentData">A MomentData object</param>
        /// <param name="state">A state object</param>
        /// <returns></returns>
        TResult Visit(MomentData momentData, TState state);
        /// <summary>
        /// Visit a UriData implementation
        /// </summary>
        /// <param name="uriData">A UriData object</param>
        /// <param name="state">A state object</param>
        /// <returns></returns>
        TResult Visit(UriData uriData, TState state);
        /// <summary>
        /// Visit a NameData implementation
        /// </summary>
        /// <param name="nameData">A NameData object</param>
        /// <param name="state">A state object</param>
        /// <returns></returns>
        TResult Visit(NameData nameData, TState state);
    }
}
